/// <summary>
/// Constant string IDs for five achievements and one leaderboard, so callers refer to them by field
/// name instead of repeating literals.
/// </summary>
public static class GPGSIds
{
	public const string achievement_100_balls = "ACHIEVEMENT_100_BALLS_ID";
	public const string achievement_real_mvp = "ACHIEVEMENT_REAL_MVP_ID";
	public const string achievement_hardcore_player = "ACHIEVEMENT_HARDCORE_PLAYER_ID";
	public const string leaderboard_most_ridiculous_players = "LEADERBOARD_MOST_RIDICULOUS_PLAYERS_ID";
    public const string achievement_there_is_a_lot_of_ball = "ACHIEVEMENT_THERE_IS_A_LOT_OF_BALL_ID";
    public const string achievement_ridiculous_player = "ACHIEVEMENT_RIDICULOUS_PLAYER_ID";
}
