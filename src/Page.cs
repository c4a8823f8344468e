/*
 * Serializable enum of menu screens, each given an explicit number from 0 to 15.
 */
using System;
[Serializable]
public enum Page
{
	/// <summary>
	/// None, at 0, is the default for any unset Page value.
	/// </summary>
	None = 0,
	Main = 1,
	DirectConnectGUI = 2,
	PrefsPlayer = 3,
	EditPlayer = 4,
	Achievements = 5,
	SingleRaceMenu = 6,
	DriversLicense = 7,
	Championship = 8,
	ChampionshipMenu = 9,
	ChampionshipEndScreen = 10,
	SelectCar = 11,
	BuyCar = 12,
	SelectTrack = 13,
	Options = 14,
	Credits = 15,
}
