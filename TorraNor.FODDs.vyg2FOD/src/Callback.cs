/*
 * Wraps an optional IfoCallBack and keeps a running progress total: each Increment adds one, or
 * the given amount, and reports the new total through Progress. Without a wrapped callback,
 * StartProgress and EndProgress do nothing and Progress returns true.
 */
using System;

using TorraNor.COM.FODM;

namespace TorraNor.FODDs.vyg2FOD
{
	class Callback : IfoCallBack
	{
		IfoCallBack _callback = null;

		double _progress = 0;
		public Callback(IfoCallBack callback)
		{
			_callback = callback;
		}

		public bool Increment()
		{
			_progress++;

			return Progress(_progress);
		}

		public bool Increment(double increment)
		{
			_progress += increment;

			return Progress(_progress);
		}

		#region IfoCallBack Members

		public void EndProgress()
		{
			if (_callback != null)
				_callback.EndProgress();
		}

		public virtual bool Progress(double dValue)
		{
			if (_callback != null)
				return _callback.Progress(dValue);
			else
				return true;
		}

		public void StartProgress(FODM_ProgressTypes eType, double dMin, double dMax)
		{
			if (_callback != null)
				_callback.StartProgress(eType, dMin, dMax);
		}

		#endregion
	}
}
