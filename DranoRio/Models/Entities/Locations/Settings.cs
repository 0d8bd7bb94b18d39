namespace DranoRio.Models.Entities.Locations {
    /// <summary>
    /// Abstract; subclasses must pass the navigation flag, since no parameterless constructor
    /// exists.
    /// </summary>
    public abstract class Settings {
        
        public Settings(bool isNavigationEnabled) {
            IsNavigationEnabled = isNavigationEnabled;
        }
        
        /// <summary>
        /// Public setter lets the flag change after construction.
        /// </summary>
        public bool IsNavigationEnabled { get; set; }
    }
}
