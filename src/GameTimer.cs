/*
 * Serializable enum of two timer modes, with CountDown as 0 and GameTimer as 1.
 */
using System;
[Serializable]
public enum GameTimer
{
	CountDown,
	GameTimer,
}
