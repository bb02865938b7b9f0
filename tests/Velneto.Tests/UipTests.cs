/*
 * Tests the UIP navigation layer against a configuration the test writes itself. Each UipTests
 * instance writes uip.xml into a new temp folder and installs it as UIPConfiguration.Config;
 * Dispose deletes the folder. The view, controller, selector and task types above are the ones
 * that configuration names. The tests start graph UipTestFlow, move between views by calling
 * UipStepController.Step with a navigate value, and check the active view, controller and state.
 * Every test that starts a task ends it through a controller's EndTask.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.ApplicationBlocks.UIProcess;
using Microsoft.ApplicationBlocks.UIProcess.Exceptions;
using Xunit;

namespace Velneto.Tests
{
    // Two views and a controller of the test's own, named in the test's UIP configuration.
    public class UipFirstView : WindowsFormView
    {
    }

    public class UipSecondView : WindowsFormView
    {
        /// <summary>
        /// Set from the view's configuration entry during Initialize; the first test expects
        /// "hello" here for view 'second'.
        /// </summary>
        public string Greeting;

        public override void Initialize(TaskArgumentsHolder args, ViewSettings settings)
        {
            // Reads the Greeting attribute of this view's entry in the test configuration, so view
            // 'second' gets 'hello'.
            Greeting = settings.Navigator.GetAttribute("Greeting", "");
        }
    }

    // A view that passes itself over: its InitializeKioskFormView navigates on and declines to show.
    public class UipSkippedView : WindowsFormView, IKioskInitializeView
    {
        /// <summary>
        /// Navigates on with 'continue', which the graph's 'skipped' node maps to 'second', before
        /// this view is shown. Skip then tells the container not to show it, so
        /// ViewThatRedirectsWhileInitializingIsPassedOver lands on UipSecondView.
        /// </summary>
        public ViewChange InitializeKioskFormView()
        {
            ((UipStepController)Controller).Step("continue");
            return ViewChange.Skip;
        }
    }

    // A controller entry that picks the controller to use (as CommonSelectionControllerSelector does).
    public class UipControllerSelector : IObjectTypeSettingsSelector
    {
        public UipControllerSelector(Navigator navigator) { }

        public ObjectTypeSettings SelectObjectTypeSettings(string view, Navigator navigator)
        {
            // View 'picked' gets the StepController settings. The test then checks that this gives
            // a UipStepController that is a different instance from the first view's but shares
            // its state.
            return UIPConfiguration.Config.GetNamedControllerSettings(view == "picked" ? "StepController" : null);
        }
    }

    public class UipStepController : KioskFormController
    {
        public UipStepController(Navigator navigator) : base(navigator) { }

        /// <summary>
        /// Gives the tests and UipSkippedView a way to move the task by any navigate value the
        /// graph defines.
        /// </summary>
        public void Step(string navigateValue) { Navigate(navigateValue); }
    }

    // A task whose Create fills the new task's state, as the kiosk's app controllers do.
    public class UipFillingTask : ITask
    {
        private Guid _taskId;
        public Guid Get() { return _taskId; }
        public void Create(Guid taskId)
        {
            _taskId = taskId;
            // Fills the state of this graph and task before the start view shows; the first test
            // reads "prints" back through the controller's State.
            StateFactory.Load("UipTestFlow", taskId)["product"] = "prints";
        }
    }

    public class UipShutdownRecorder : IShutdownUIPListener
    {
        /// <summary>
        /// One entry per Shutdown call, in call order, pairing the task id with its end options.
        /// </summary>
        public readonly List<KeyValuePair<Guid, TaskEndOptions>> Ended = new List<KeyValuePair<Guid, TaskEndOptions>>();
        public void Shutdown(Guid taskId, TaskEndOptions endOptions)
        {
            Ended.Add(new KeyValuePair<Guid, TaskEndOptions>(taskId, endOptions));
        }
    }

    // UIP tasks, containers and the configuration are process-wide: tests that start tasks share this collection.
    [Collection("UIP")]
    public class UipTests : IDisposable
    {
        private readonly string _dir;

        public UipTests()
        {
            // The "N" format gives a hyphen-free GUID, so each test instance gets its own folder.
            _dir = Path.Combine(Path.GetTempPath(), "uip-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            string file = Path.Combine(_dir, "uip.xml");
            File.WriteAllText(file,
@"<uipConfiguration>
  <objectTypes>
    <controller name='StepController' type='Velneto.Tests.UipStepController, Velneto.Tests'/>
    <controller name='Selector' type='Velneto.Tests.UipControllerSelector'/>
    <state name='PMState' type='Microsoft.ApplicationBlocks.UIProcess.VelnetoPMState'/>
  </objectTypes>
  <views>
    <view name='first' type='Velneto.Tests.UipFirstView' controller='StepController'/>
    <view name='second' type='Velneto.Tests.UipSecondView, Velneto.Tests' controller='StepController' Greeting='hello'/>
    <view name='picked' type='Velneto.Tests.UipFirstView' controller='Selector'/>
    <view name='skipped' type='Velneto.Tests.UipSkippedView' controller='StepController'/>
  </views>
  <navigationGraph name='UipTestFlow' startView='first' state='PMState'>
    <node view='first'><navigateTo navigateValue='next' view='second'/><navigateTo navigateValue='skip' view='skipped'/><navigateTo navigateValue='pick' view='picked'/></node>
    <node view='skipped'><navigateTo navigateValue='continue' view='second'/></node>
    <sharedTransitions><navigateTo navigateValue='restart' view='first'/></sharedTransitions>
  </navigationGraph>
</uipConfiguration>");
            // Replaces the process-wide configuration, which is why this class sits in the shared
            // "UIP" collection.
            UIPConfiguration.Config = new UIPConfiguration(file);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static IView ActiveView
        {
            get { return KioskFormViewManager.FrontmostContainer.GetActiveView(); }
        }

        [Fact]
        public void TaskShowsStartViewNavigatesToSecondViewAndEnds()
        {
            var recorder = new UipShutdownRecorder();
            // Registered before the task starts, so the shutdown of this task is recorded.
            UIPManager.RegisterShutdownListener(recorder);

            // Passing UipFillingTask makes its Create run for the new task id, filling the state
            // checked below.
            Guid taskId = UIPManager.StartNavigationTask("UipTestFlow", new UipFillingTask());

            Assert.True(KioskFormViewManager.IsTaskContainerInFront(taskId));
            Assert.IsType<UipFirstView>(ActiveView);
            var controller = (UipStepController)ActiveView.Controller;
            Assert.Equal(taskId, controller.State.TaskId);
            Assert.Equal("prints", controller.State["product"]);
            Assert.True(controller.IsActiveController);

            // 'next' is in the 'first' node, so the task moves to 'second'.
            controller.Step("next");

            var second = Assert.IsType<UipSecondView>(ActiveView);
            Assert.Equal("second", second.ViewName);
            Assert.Equal("hello", second.Greeting);
            Assert.Equal("second", second.Controller.State.CurrentView);
            Assert.Equal("next", ((VelnetoPMState)second.Controller.State).SourceNavigateValue);
            // Only the controller of the shown view is active once the task has moved on.
            Assert.False(controller.IsActiveController);

            ((UipStepController)second.Controller).Step("restart");
            // 'second' has no node of its own, so 'restart' resolves through the shared
            // transitions back to 'first', which reuses the first controller instance.
            Assert.Same(controller, ActiveView.Controller);

            // Captured before EndTask, because afterwards the ended task's container is no longer
            // frontmost.
            KioskFormContainer container = KioskFormViewManager.FrontmostContainer;
            controller.EndTask(TaskEndOptions.EndTask);

            Assert.True(container.IsDisposed);
            Assert.False(KioskFormViewManager.IsTaskContainerInFront(taskId));
            var ended = Assert.Single(recorder.Ended, e => e.Key == taskId);
            Assert.True(ended.Value == TaskEndOptions.EndTask);
            Assert.Equal("UipTestFlow", ended.Value.NavigationGraphName);
        }

        [Fact]
        public void UnknownNavigateValueThrowsAndTheViewStays()
        {
            Guid taskId = UIPManager.StartNavigationTask("UipTestFlow");
            var controller = (UipStepController)ActiveView.Controller;

            // 'nowhere' is in neither the 'first' node nor the shared transitions, so Navigate
            // throws and the message names the value.
            var e = Assert.Throws<UIPException>(() => controller.Step("nowhere"));
            Assert.Contains("nowhere", e.Message);
            Assert.IsType<UipFirstView>(ActiveView);
            Assert.Equal("first", controller.State.CurrentView);

            // A different end option still removes the task's container from the front.
            controller.EndTask(TaskEndOptions.EndTimeout);
            Assert.False(KioskFormViewManager.IsTaskContainerInFront(taskId));
        }

        [Fact]
        public void ViewThatRedirectsWhileInitializingIsPassedOver()
        {
            Guid taskId = UIPManager.StartNavigationTask("UipTestFlow");
            var controller = (UipStepController)ActiveView.Controller;

            controller.Step("skip");

            Assert.IsType<UipSecondView>(ActiveView);
            Assert.Equal("second", controller.State.CurrentView);
            Assert.Equal("continue", controller.State.NavigateValue);
            // The container still keeps the passed-over view under its name, but the view was
            // never given a parent control.
            var skipped = (System.Windows.Forms.Control)KioskFormViewManager.FrontmostContainer.GetCurrentViews()["skipped"];
            Assert.IsType<UipSkippedView>(skipped);
            Assert.Null(skipped.Parent);

            controller.EndTask(TaskEndOptions.EndTask);
            Assert.False(KioskFormViewManager.IsTaskContainerInFront(taskId));
        }

        [Fact]
        public void ControllerSelectorPicksTheViewsController()
        {
            UIPManager.StartNavigationTask("UipTestFlow");
            var first = (UipStepController)ActiveView.Controller;

            first.Step("pick");

            Assert.Equal("picked", ActiveView.ViewName);
            var picked = Assert.IsType<UipStepController>(ActiveView.Controller);
            Assert.NotSame(first, picked);
            // Both controllers hold the same state object of the one task.
            Assert.Same(first.State, picked.State);
            picked.EndTask(TaskEndOptions.EndTask);
        }

        [Fact]
        public void UnknownGraphThrows()
        {
            // The configuration defines only UipTestFlow, so starting any other graph name throws.
            Assert.Throws<UIPException>(() => UIPManager.StartNavigationTask("NoSuchFlow"));
        }
    }
}
