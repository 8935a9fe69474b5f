using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BIS_M_WinCE_App {

	/**
	 * Drives the forms of the program from the tests, modal ones included
	 */
	static class Dialogs {
		
		/**
		 * Runs an action once on the first open form that matches, from whatever message loop runs next
		 */
		public static Timer WhenOpen(Func<Form, bool> match, Action<Form> action) {
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate {
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
				if (form != null) {
					// Ended before the action, which may open a modal loop where the timer would
					// fire again.
					timer.Dispose();
					action(form);
				}
			};
			timer.Start();
			return timer;
		}
		
		/**
		 * Control of a form by its name
		 */
		public static T Get<T>(Form form, string name) where T : Control {
			// Searches nested controls too; a missing name throws.
			return (T)form.Controls.Find(name, true)[0];
		}
		
		/**
		 * Calls a private method of the program
		 */
		public static void Call(object target, string method, params object[] args) {
			target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
		}
	}
	
	/**
	 * Closes each error box as soon as it shows and keeps its message, so that no box holds up a test
	 */
	sealed class ErrorBoxes : IDisposable {
		
		public readonly List<string> Shown = new List<string>();
		private readonly Timer timer = new Timer();
		
		public ErrorBoxes() {
			timer.Interval = 50;
			timer.Tick += delegate {
				// Copied with ToList, since Close changes OpenForms during the loop.
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(form => form.Text == "ERROR").ToList()) {
					Shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
					box.Close();
				}
			};
			timer.Start();
		}
		
		/**
		 * Message of the error box that an action shows; null when it shows none
		 */
		public string Of(Action action) {
			// Cleared before and after, so only a box shown while the action runs is returned, the
			// last one if there are several.
			Shown.Clear();
			action();
			string message = Shown.LastOrDefault();
			Shown.Clear();
			return message;
		}
		
		public void Dispose() {
			timer.Dispose();
		}
	}
}
