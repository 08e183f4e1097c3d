/*
 * Declares three enums: audio sub-item kinds, modes for picking sub-items, and ambient sound
 * categories.
 */
using UnityEngine;

public enum AudioSubItemType
{
	Clip,
	Item
}

public enum AudioPickSubItemMode
{
	Disabled,
	Random,
	RandomNotSameTwice,
	Sequence,
	SequenceWithRandomStart,
	AllSimultaneously,
	TwoSimultaneously
}

public enum AmbientType
{
	JungleAmbient,
	IslandAmbient,

	UrbanAmbient,
	RuralAmbient,
}
