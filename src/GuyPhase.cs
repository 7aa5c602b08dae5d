namespace TCar
{
    /// <summary>
    /// Phases of the bus trip story, in the order a guy passes them.
    /// </summary>
    public enum GuyPhase
    {
        Nothing,
        StartBusTrip,
        FindBusStop,
        WalkToBusStop,
        WaitForBus,
        WalkToBus,
        EnterBus,
        RidingBus,
        LeaveBus
    }
}
