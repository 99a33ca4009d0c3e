using UnityEngine;
using KSP.UI.Screens;
using BahaTurret;

namespace NorthKerbinMod
{
	//ModuleArmor, but for parts => ModuleArmor for parts IS NOT A DAMAGE UPGRADE, only a means of changing the part's mass.
	class HarpArmor : PartModule
	{
		[UI_FloatRange(minValue = 0f, maxValue = 300f, stepIncrement = 5f)]
		[KSPField(isPersistant = true, guiActive = true, guiActiveEditor = true, guiName = "Armor")]
		public float partArmor = 50f;
		[KSPField(isPersistant = true)]
		public float baseMass;
		
		//part armor slider that increases the part's mass as you increase it
		public override void OnInitialize()
		{
			// Each 40 armor adds one mass unit, e.g. 50 armor on baseMass 1 gives mass 2.25,
			// crashTolerance 112.5, maxTemp 5500.
			part.mass = baseMass + partArmor/40;
			// Uses the mass set just above, so the order matters.
			part.crashTolerance = partArmor * part.mass;
			part.maxTemp = 500 + partArmor * 100;
		}
	}
}
