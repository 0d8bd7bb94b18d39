namespace DranoRio.Enumeration.Enums {

    public enum StationViewTabBarItem {
        /// <summary>
        /// Not a tab: asks the station view to reselect the tab it last recorded.
        /// </summary>
        Close = 0,
        /// <summary>
        /// The numbering starts at 1, so 0 matches no tab.
        /// </summary>
        INFORMATION = 1,
        VIDEO = 2,
        AUDIO = 3,
        IMAGES = 4
    }
}
