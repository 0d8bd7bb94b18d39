// Stands in for Mono.Android's Android.Views.Accessibility.AccessibilityEvent: its type and text.
using System.Collections.Generic;
using Java.Lang;

namespace Android.Views.Accessibility
{
    public class AccessibilityEvent : Object
    {
        private AccessibilityEvent(EventTypes eventType)
        {
            EventType = eventType;
        }

        public EventTypes EventType { get; }

        public IList<ICharSequence> Text { get; } = new List<ICharSequence>();

        public bool Enabled { get; set; }

        public static AccessibilityEvent Obtain(EventTypes eventType)
        {
            return new AccessibilityEvent(eventType);
        }
    }
}
