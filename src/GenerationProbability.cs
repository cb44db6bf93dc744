/*
 * A serializable holder of one integer weight per difficulty mode, each defaulting to zero.
 */
using System;

[Serializable]
public class GenerationProbability
{
	public int ModeEasy = 0;

	public int ModeNormal = 0;

	public int ModeHard = 0;
}
