namespace DranoRio.Enumeration.Enums {

    public enum StationViewTabBarItem {
        /// <summary>
        /// The numbering starts at 1, so 0 matches no tab.
        /// </summary>
        INFORMATION = 1,
        VIDEO = 2,
        AUDIO = 3,
        IMAGES = 4
    }
}
