/*
 * Declares a part module that adds nothing to ModuleWeapon's inherited behaviour.
 */
using UnityEngine;
using KSP.UI.Screens;
using BahaTurret;

namespace NorthKerbinMod
{
	/// <summary>
	/// With no access modifier, this class is internal to its assembly.
	/// </summary>
	class ModuleVariableNuke : ModuleWeapon
	{
	}
}
