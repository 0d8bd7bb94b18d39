// Stands in for Mono.Android's Android.Views.InputMethods.ImeAction: the keyboard's action keys.
namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6
    }
}
