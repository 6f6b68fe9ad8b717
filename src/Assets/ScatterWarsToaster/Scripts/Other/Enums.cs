/*
 * Declares two sets of named constants, one for turret kinds and one for scatter patterns.
 */
using UnityEngine;

public enum TurretTypes
{
	Laser,
	Flak,
	Ultra,
	Regular
}

public enum ScatterTypes
{
	RowSimultaneous,
	RowOneByOne,
	AngledSimultaneous,
	AngledOneByOne
}
