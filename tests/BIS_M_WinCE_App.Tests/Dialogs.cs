using System;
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
					timer.Dispose();
					action(form);
				}
			};
			timer.Start();
			return timer;
		}
		
		/**
		 * Message of the error box that an action shows, closed at once; null when it shows none
		 */
		public static string Refusal(Action action) {
			string message = null;
			using (WhenOpen(form => form.Text == "ERROR", form => {
				message = (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				form.Close();
			})) {
				action();
			}
			return message;
		}
		
		/**
		 * Control of a form by its name
		 */
		public static T Get<T>(Form form, string name) where T : Control {
			return (T)form.Controls.Find(name, true)[0];
		}
		
		/**
		 * Calls a private method of the program
		 */
		public static void Call(object target, string method, params object[] args) {
			target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(target, args);
		}
	}
}
