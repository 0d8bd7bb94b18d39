using System;

namespace DranoRio.Framework.Navigation.Parameters
{
    /// <summary>
    /// The view the target selector opens on; null when no view is asked for.
    /// </summary>
    public class SelectTargetViewParameters
    {
        public SelectTargetViewParameters(Type viewModelType)
        {
            ViewModelType = viewModelType;
        }
        public Type ViewModelType { get; }
    }
}
