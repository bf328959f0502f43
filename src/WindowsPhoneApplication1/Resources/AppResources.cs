namespace WindowsPhoneApplication1.Resources
{
    /// <summary>
    /// The app's localized strings, as in the phone template. The pages name this namespace but
    /// use none of its strings yet.
    /// </summary>
    public class AppResources
    {
    }
}
