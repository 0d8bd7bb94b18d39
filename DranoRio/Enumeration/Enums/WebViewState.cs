/*
 * Four states of a web view load: idle, loading, loaded, or failed.
 */
namespace DranoRio.Enumeration.Enums {

    public enum WebViewState { IDLE, LOADING, LOADED, LOADING_FAILED }

}
