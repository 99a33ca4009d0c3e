//stand-in for KSP, the host game that loads the plug-in, which is not rebuilt: plain, just what the mod calls
using System;
using System.Collections.Generic;
using UnityEngine;

namespace KSP
{
	class Namespace
	{
	}
}

namespace KSP.UI.Screens
{
	class Namespace
	{
	}
}

public delegate void Callback();

public class PartModule : MonoBehaviour
{
	public Part part;
	public Vessel vessel;

	public enum StartState { Flying }

	public virtual void OnStart(StartState state)
	{
	}

	public virtual void OnInitialize()
	{
	}

	public virtual void OnFixedUpdate()
	{
	}
}

public class Part : MonoBehaviour
{
	public float mass = 1f;
	public float crashTolerance = 10f;
	public float maxTemp = 2000f;
	public float temperature;
	public Rigidbody rb = new Rigidbody();
	public Vessel vessel;
	public Callback OnJustAboutToBeDestroyed;
	public bool activated;

	//the host's part: the part's modules are initialised, then started
	public void Start()
	{
		if (vessel == null) vessel = gameObject.AddComponent<Vessel>();
		foreach (PartModule m in gameObject.GetComponentsInChildren<PartModule>())
		{
			m.part = this;
			m.vessel = vessel;
			m.OnInitialize();
			m.OnStart(PartModule.StartState.Flying);
		}
	}

	public void FixedUpdate()
	{
		if (temperature > maxTemp) explode();
		else if (activated) foreach (PartModule m in gameObject.GetComponentsInChildren<PartModule>()) m.OnFixedUpdate();
	}

	public void force_activate()
	{
		activated = true;
	}

	//what overheating and a crash do
	public void explode()
	{
		if (OnJustAboutToBeDestroyed != null) OnJustAboutToBeDestroyed();
		gameObject.DestroyGameObject();
	}
}

public class Vessel : MonoBehaviour
{
	//the height above flat ground at y = 0
	public float PQSAltitude()
	{
		return transform.position.y;
	}
}

public static class FlightGlobals
{
	//flat ground: up is the same everywhere
	public static Vector3 getUpAxis()
	{
		return new Vector3(0, 1, 0);
	}
}

public class GameDatabase
{
	public static GameDatabase Instance = new GameDatabase();
	//what the host loads, under its url
	public Dictionary<string, GameObject> models = new Dictionary<string, GameObject>();
	public Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();

	public GameObject GetModel(string url)
	{
		GameObject model;
		models.TryGetValue(url, out model);
		return model;
	}

	public AudioClip GetAudioClip(string url)
	{
		AudioClip clip;
		sounds.TryGetValue(url, out clip);
		return clip;
	}
}

public class KSPParticleEmitter : MonoBehaviour
{
	public bool emit;
}

public class KSPField : Attribute
{
	public bool isPersistant, guiActive, guiActiveEditor;
	public string guiName;
}

public class UI_FloatRange : Attribute
{
	public float minValue, maxValue, stepIncrement;
}

public class KSPAction : Attribute
{
	public string guiName;

	public KSPAction(string guiName)
	{
		this.guiName = guiName;
	}
}

public class KSPActionParam
{
}

public static class GameObjectExtension
{
	public static void DestroyGameObject(this GameObject gameObject)
	{
		UnityEngine.Object.Destroy(gameObject);
	}
}
