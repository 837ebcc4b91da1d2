namespace ZenroLix.Palette
{
    /// <summary>
    /// Enum for presentation time
    /// </summary>
    /// <remarks>
    /// One => one digit per box
    /// Two => two digits per box
    /// </remarks>
    public enum NumberMode
    {//NEVER CHANGE THIS ORDER !!!
        /// <summary>
        /// Two digits per box
        /// </summary>
        Two = 1,
        /// <summary>
        /// One digit per box
        /// </summary>
        One = 2,
    }

    /// <summary>
    /// Class specify atart animation and shown content
    /// </summary>
    public delegate void SecondTickEventHandler();

    /// <summary>
    /// This is called push when is end of animation
    /// </summary>
    public delegate void EndAnimationEventHandler();
}
