namespace TCar
{
    /// <summary>
    /// What a SceneGoal aims at.
    /// </summary>
    public enum SceneGoalType
    {
        Me, BusStop, BusDoor, Other
    }
}
