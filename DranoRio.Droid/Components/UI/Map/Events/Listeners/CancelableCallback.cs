/*
 * Adapts two delegates to the Google Maps camera animation callback, so a caller can pass lambdas
 * instead of implementing the Java interface.
 */
using System;
using Android.Gms.Maps;

namespace DranoRio.Droid.Components.UI.Map.Events.Listeners
{
    /// <summary>
    /// Camera animation callback running the given actions; either may be null.
    /// </summary>
    public class CancelableCallback : Java.Lang.Object, GoogleMap.ICancelableCallback
    {
        private readonly Action _onFinish;
        private readonly Action _onCancel;

        public CancelableCallback(Action onFinish, Action onCancel)
        {
            _onFinish = onFinish;
            _onCancel = onCancel;
        }

        public void OnFinish()
        {
            _onFinish?.Invoke();
        }

        /// <summary>
        /// The map calls this instead of OnFinish when the animation is interrupted, for example by
        /// another camera move.
        /// </summary>
        public void OnCancel()
        {
            _onCancel?.Invoke();
        }
    }
}
