namespace TCar
{
    /// <summary>
    /// Walking cycle of a guy; Starting and Stopping ramp GuyMove.stateAmp.
    /// </summary>
    public enum GuyMoveState
    {
        Resting, Starting, Walking, Stopping
    }
}
