/*
 * Names the four kinds of preview that the preview service can show.
 */
namespace DranoRio.Enumeration.Enums {

    public enum PreviewType { BRANDING, WALK, STATION, WALK_SELECTOR }

}
