// Stands in for Mono.Android's Android.Widget.RadioGroup: the id of its checked button.
using System;

namespace Android.Widget
{
    public class RadioGroup : LinearLayout
    {
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public int CheckedRadioButtonId { get; private set; } = -1;

        public void Check(int id)
        {
            if (CheckedRadioButtonId != id)
            {
                // Unlike Android, no child RadioButton is checked or unchecked here; only the id
                // changes.
                CheckedRadioButtonId = id;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
            }
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId)
            {
                CheckedId = checkedId;
            }

            public int CheckedId { get; }
        }
    }
}
