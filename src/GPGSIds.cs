/// <summary>
/// Holds one string constant per achievement or leaderboard so callers use a named field instead of
/// the raw identifier; as const values they are copied into calling code when it compiles.
/// </summary>
public static class GPGSIds {
    public const string achievement_majestry_car = "ACHIEVEMENT_MAJESTRY_CAR_ID";
    /// <summary>
    /// This is the only leaderboard constant; each other field names an achievement.
    /// </summary>
    public const string leaderboard_skid_car__leader_board = "LEADERBOARD_SKID_CAR_ID";
    public const string achievement_cosmos_car = "ACHIEVEMENT_COSMOS_CAR_ID";
    public const string achievement_mad_truck = "ACHIEVEMENT_MAD_TRUCK_ID";
    public const string achievement_expendition_car = "ACHIEVEMENT_EXPENDITION_CAR_ID";
    public const string achievement_temper_car = "ACHIEVEMENT_TEMPER_CAR_ID";
    public const string achievement_mellenium_car = "ACHIEVEMENT_MELLENIUM_CAR_ID";
    /// <summary>
    /// Stage achievements begin at stage 2 in this class.
    /// </summary>
    public const string achievement_stage_2 = "ACHIEVEMENT_STAGE_2_ID";
    public const string achievement_stage_3 = "ACHIEVEMENT_STAGE_3_ID";
    public const string achievement_stage_4 = "ACHIEVEMENT_STAGE_4_ID";
}
