/*
 * Describes a clerk-assist button: its enabled and visible state, its action and its click
 * callback.
 */
using System;
namespace Velneto.PM.GUIComponents
{
   public interface IClerkAssistProvider
   {
      bool ClerkAssistEnabled { get; }
      bool ClerkAssistVisible { get; }
      Action ClerkAssistAction { get; }
      void ClerkAssistButtonClicked();
   }
}
