using System;
using System.Collections.Generic;
using System.Xml;

using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.LabMgr
{
    /// <summary>
    /// Reads a flow-controller recipe (&lt;recipe&gt; with &lt;task name=".."/&gt; and
    /// &lt;controlLink source=".." target=".."/&gt; elements) and tells its tasks and the paths through it:
    /// each path starts at a task that no control link leads to and follows the links to a task without successor.
    /// </summary>
    public class RecipeParser
    {
        private static LoggingHelper _log = new LoggingHelper("RecipeParser");

        private List<string> _tasks = new List<string>();
        private Dictionary<string, List<string>> _successors = new Dictionary<string, List<string>>();

        /// <summary>Reads the recipe file; false when it can't be read.</summary>
        public bool ParseRecipe(string recipePath)
        {
            _tasks.Clear();
            _successors.Clear();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(recipePath);
                foreach (XmlNode task in doc.DocumentElement.SelectNodes("task"))
                {
                    XmlAttribute name = task.Attributes["name"];
                    if (name != null && !_tasks.Contains(name.Value))
                        _tasks.Add(name.Value);
                }
                foreach (XmlNode link in doc.DocumentElement.SelectNodes("controlLink"))
                {
                    XmlAttribute source = link.Attributes["source"];
                    XmlAttribute target = link.Attributes["target"];
                    if (source == null || target == null)
                        continue;
                    List<string> targets;
                    if (!_successors.TryGetValue(source.Value, out targets))
                        _successors[source.Value] = targets = new List<string>();
                    targets.Add(target.Value);
                }
                return true;
            }
            catch (Exception e)
            {
                _log.LogErr("Cannot parse recipe {0}: {1}", recipePath, e.Message);
                return false;
            }
        }

        /// <summary>The names of the recipe's tasks, in file order.</summary>
        public List<string> TasksInRecipe()
        {
            return new List<string>(_tasks);
        }

        /// <summary>Every path of task names from a start task to an end task.</summary>
        public List<List<string>> PathsForRecipe()
        {
            HashSet<string> targets = new HashSet<string>();
            foreach (List<string> list in _successors.Values)
                targets.UnionWith(list);

            List<List<string>> paths = new List<List<string>>();
            foreach (string task in _tasks)
            {
                if (!targets.Contains(task))
                    AddPaths(new List<string> { task }, paths);
            }
            return paths;
        }

        private void AddPaths(List<string> path, List<List<string>> paths)
        {
            List<string> next;
            string last = path[path.Count - 1];
            if (!_successors.TryGetValue(last, out next) || next.Count == 0)
            {
                paths.Add(path);
                return;
            }
            foreach (string target in next)
            {
                if (path.Contains(target))
                {
                    paths.Add(path);
                    continue;
                }
                List<string> longer = new List<string>(path);
                longer.Add(target);
                AddPaths(longer, paths);
            }
        }
    }
}
