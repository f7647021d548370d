using System;
using System.Windows.Forms;

using System.Threading;
using System.Management;

namespace TorraNor.Utilities
{
	/// <summary>
	/// Connection Monitor
	/// Raises events when connection has been established/lost
	/// </summary>
	public class alvevanConnectionMonitor
	{
		/// <summary>
		/// These are public fields, not events, so outside code can replace or invoke them.
		/// </summary>
		public EventHandler Connected;
		public EventHandler Disconnected;
		private alvevanConnectionState _state;
		private System.Threading.Timer _timer;
		private int _waitTime = 2500;
		private int _checking;

		public alvevanConnectionMonitor()
		{
			// Starting from Unknown ensures the first check raises either Connected or
			// Disconnected.
			_state = alvevanConnectionState.Unknown;
			// first check after WaitTime, every check schedules the next one
			_timer = new System.Threading.Timer(TimerTick, null, WaitTime, Timeout.Infinite);
		}

		/// <summary>
		/// Time to wait between Connection Checks.
		/// Default is 2500 ms
		/// </summary>
		public int WaitTime
		{
			get { return this._waitTime; }
			set
			{
				if (!_waitTime.Equals(value))
				{
					_waitTime = value;
					// Reschedules the next check with the new delay, as a one-shot.
					_timer.Change(value, Timeout.Infinite);
				}
			}
		}

		/// <summary>
		/// Current Connection State
		/// </summary>
		public alvevanConnectionState ConnectionState
		{
			get { return this._state; }
		}


		/// <summary>
		/// Internal function to check network state
		/// </summary>
		private void TimerTick(object notused)
		{
			// The checks run on a thread-pool thread. Only one runs at a time: the next one is
			// scheduled after this one finishes, and a tick that WaitTime brings forward while a
			// check runs is skipped (the running check schedules the next one).
			if (Interlocked.Exchange(ref _checking, 1) == 1) return;
			try
			{
				bool current = IsNetworkConnected();
				if (current)
				{
					if (_state != alvevanConnectionState.Connected)
					{
						_state = alvevanConnectionState.Connected;
						OnConnected();
					}
				}
				else
				{
					if (_state != alvevanConnectionState.Disconnected)
					{
						_state = alvevanConnectionState.Disconnected;
						OnDisconnected();
					}
				}
			}
			catch (Exception)
			{
				// A failed query or a throwing handler must not end the process from the timer
				// thread; this check is dropped and the next one still runs.
			}
			finally
			{
				_checking = 0;
				_timer.Change(_waitTime, Timeout.Infinite);
			}
		}

		/// <summary>
		/// Returns true when Network is connected.
		/// </summary>
		protected bool IsNetworkConnected()
		{
			// This is a quick test for any network present; WMI is only queried when it is true.
			bool retval = SystemInformation.Network;
			if (retval)
			{
				retval = false;

				// At least one adapter is present, make sure it is connected
				ManagementObjectSearcher searcher
					= new ManagementObjectSearcher("SELECT NetConnectionStatus FROM Win32_NetworkAdapter");
				using (ManagementObjectCollection items = searcher.Get())
				foreach (ManagementObject item in items)
				using (item)
				{
					if (item["NetConnectionStatus"] != null)
					{
						// The code treats adapter status 2 as connected; one such adapter is
						// enough.
						if (Convert.ToInt32(item["NetConnectionStatus"]).Equals(2))
						{
							retval = true;
							break;
						}
					}
				}
				searcher.Dispose();
			}
			return retval;
		}

		protected virtual void OnConnected()
		{
			if (Connected != null)
			{
				// Only the target of the last delegate is checked. If it is a Control on another
				// thread the whole handler list is marshalled with Invoke, which blocks.
				Control target = Connected.Target as Control;
				if ((target != null) && (target.InvokeRequired))
				{
					object[] args = { this, EventArgs.Empty };
					target.Invoke(Connected, args);
				}
				else
				{
					Connected(this, EventArgs.Empty);
				}
			}
		}

		protected virtual void OnDisconnected()
		{
			if (Disconnected != null)
			{
				Control target = Disconnected.Target as Control;
				if ((target != null) && (target.InvokeRequired))
				{
					object[] args = { this, EventArgs.Empty };
					target.Invoke(Disconnected, args);
				}
				else
				{
					Disconnected(this, EventArgs.Empty);
				}
			}
		}

	}
}
