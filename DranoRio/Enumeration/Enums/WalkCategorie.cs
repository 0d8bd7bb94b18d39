/*
 * Walk categories with explicit values from one, so a default value of zero matches no member.
 */
namespace DranoRio.Enumeration.Enums {

    public enum WalkCategorie {
        CITY_GUIDE = 1,
        TOUR = 2,
        EXHIBITION = 3,
        OTHER = 4
    }
}
