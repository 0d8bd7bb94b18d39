/*
 * An enum-like set of walk fragments, each pairing an integer code with the view-model type shown
 * for it. Equality, hashing and both operators compare Code alone, so two instances with the same
 * code are equal whatever their Type. TryParse maps a static field's name back to its instance by
 * reflection. The destination-change converter uses it to turn a string binding parameter into a
 * view.
 */
using DranoRio.ViewModels.WalkView.Fragments;
using System;
using System.Linq;
using System.Reflection;

namespace DranoRio.Enumeration.Types
{
    public sealed class WalkFragmentViews
    {
        /// <summary>
        /// EMPTY and EXIT carry a null Type, so code that reads Type must handle null.
        /// </summary>
        public static readonly WalkFragmentViews EMPTY = new WalkFragmentViews(0, null);
        public static readonly WalkFragmentViews CHANGE_TARGET_STATION = new WalkFragmentViews(1, typeof(SelectTargetViewModel));
        /// <summary>
        /// Codes do not follow declaration order: SHOW_ROADMAP is 6 although it is declared third.
        /// </summary>
        public static readonly WalkFragmentViews SHOW_ROADMAP = new WalkFragmentViews(6, typeof(ViewModels.WalkView.Fragments.Target.TargetMapViewModel));
        public static readonly WalkFragmentViews NAVIGATE_TARGET_STATION = new WalkFragmentViews(2, typeof(NavigateViewModel));
        public static readonly WalkFragmentViews VIEW_TARGET_STATION = new WalkFragmentViews(3, typeof(StationPagerViewModel));
        public static readonly WalkFragmentViews SCAN_QRCODE = new WalkFragmentViews(4, typeof(ScanViewModel));
        public static readonly WalkFragmentViews WALK_INFORMATION = new WalkFragmentViews(5, typeof(InformationViewModel));
        public static readonly WalkFragmentViews WALK_COMPLETED = new WalkFragmentViews(8, typeof(FinishViewModel));
        public static readonly WalkFragmentViews EXIT = new WalkFragmentViews(9, null);

        public int Code { get;  }
        public Type Type { get; }

        private WalkFragmentViews(int code, Type value)
        {
            Code = code;
            Type = value;
        }

        /// <summary>
        /// Equality and hashing use Code only.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // The is check short-circuits, so an object of another type returns false instead of
            // failing on the cast.
            return (obj is WalkFragmentViews && Code == ((WalkFragmentViews)obj).Code);
        }

        public override int GetHashCode()
        {
            return Code.GetHashCode();
        }

        public static bool operator !=(WalkFragmentViews view1, WalkFragmentViews view2)
        {
            // The casts to Object make these null tests compare references; writing view1 == null
            // would call this operator again and recurse without end.
            if ((Object)view1 == null && (Object)view2 == null)
                return false;
            else if ((Object)view1 == null || (Object)view2 == null)
                return true;

            return view1.Code != view2.Code;
        }

        public static bool operator ==(WalkFragmentViews view1, WalkFragmentViews view2)
        {
            if ((Object)view1 == null && (Object)view2 == null)
                return true;
            else if ((Object)view1 == null || (Object)view2 == null)
                return false;

            return view1.Code == view2.Code;
        }

        /// <summary>
        /// Matches public static field names exactly and case-sensitively. Returns false when none
        /// matches or the lookup throws, as for a null value, leaving view null.
        /// </summary>
        public static bool TryParse(string value, out WalkFragmentViews view)
        {
            try
            {
                // The dictionary is rebuilt from this type's public static fields on every call,
                // keyed by field name; for example, "SCAN_QRCODE" yields the instance with code 4.
                return typeof(WalkFragmentViews)
                    .GetFields(BindingFlags.Static | BindingFlags.Public)
                    .Where(f => f.FieldType == typeof(WalkFragmentViews))
                    .ToDictionary(
                        f => f.Name,
                        f => (WalkFragmentViews)f.GetValue(null)
                    ).TryGetValue(value, out view);
            }
            catch (Exception)
            {
                // An out parameter must be assigned before returning, so the catch path sets it
                // explicitly.
                view = null;

                return false;
            }
        }
    }
}
