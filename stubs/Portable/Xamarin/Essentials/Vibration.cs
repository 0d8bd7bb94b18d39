// Stands in for Xamarin.Essentials' Vibration: this machine has no motor, so it says so on the
// console.
using System;

namespace Xamarin.Essentials
{
    public static class Vibration
    {
        public static void Vibrate() => Console.WriteLine("[vibrate]");
    }
}
