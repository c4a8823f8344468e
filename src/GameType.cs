using System;
/// <summary>
/// Chosen on GameStatus; its Start sets GameStatus.thirdPerson from it.
/// </summary>
[Serializable]
public enum GameType
{
	FirstPersonShooter,
	ThirdPersonShooter,
}
