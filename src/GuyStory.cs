namespace TCar
{
    /// <summary>
    /// The story a guy plays; Nothing is the idle start.
    /// </summary>
    public enum GuyStory
    {
        Nothing, BusTrip
    }
}
