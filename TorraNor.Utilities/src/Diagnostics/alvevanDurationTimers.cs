/*
 * Holds alvevanDurationTimer objects keyed by name and tracks one current timer. ChangeTimer calls
 * End on the current timer, then calls Begin on the named one, creating it with the key as its
 * text if absent. ToString ends the current timer and then lists every timer on its own line.
 */
using System.Collections.Generic;
using System.Text;

namespace TorraNor.Utilities.Diagnostics {
	public class alvevanDurationTimers : Dictionary<string, alvevanDurationTimer> { 
		#region Private Data Members
		private alvevanDurationTimer _currentTimer = null;
		#endregion

		#region Overridden Methods
		public override string ToString() {

			StopCurrentTimer();
			StringBuilder sb = new StringBuilder();

			foreach (alvevanDurationTimer timer in this.Values)
				sb.AppendLine(timer.ToString());

			return sb.ToString();
		}
		#endregion

		#region Public Methods
		public void Reset() {
			foreach (alvevanDurationTimer timer in this.Values) {
				timer.Reset();
			}
		}
		/// <summary>
		/// Like Dictionary.Add, this throws if the key already exists. It returns the new timer so
		/// that ChangeTimer can begin it directly.
		/// </summary>
		public alvevanDurationTimer Add(string key, string text) {
			alvevanDurationTimer timer = new alvevanDurationTimer(key, text);
			Add(key, timer);
			return timer;
		}

		public void ChangeTimer(string key) {
			StopCurrentTimer();
			_currentTimer = null;
			if (ContainsKey(key))
				_currentTimer = this[key];
			else
				_currentTimer = Add(key, key);

			_currentTimer.Begin();
		}

		/// <summary>
		/// _currentTimer is not cleared here, so a later ToString or ChangeTimer calls End on the
		/// same timer again.
		/// </summary>
		public void StopCurrentTimer() {
			if (_currentTimer != null)
				_currentTimer.End();
		}
		#endregion
	}
}
