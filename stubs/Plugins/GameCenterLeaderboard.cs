// Stand-in for Prime31's GameCenterLeaderboard (a leaderboard as Game Center lists it); the game reads nothing of it.
public class GameCenterLeaderboard
{
}
