// Stands in for Mono.Android's Java.Lang.Runnable: an action to run.
using System;

namespace Java.Lang
{
    public class Runnable : Object, IRunnable
    {
        private readonly Action _handler;

        public Runnable(Action handler)
        {
            _handler = handler;
        }

        public void Run()
        {
            _handler();
        }
    }
}
