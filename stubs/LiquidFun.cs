// Plain stand-in for the LiquidFun physics plug-in's components. No water is simulated: fixtures
// are components that Delete removes, and LPManager opens the native contact listener through
// src/LPAPIContacts (answered by stubs/liquidfundll.c) and polls it every frame.
using System;
using UnityEngine;

public class LPManager : MonoBehaviour
{
	IntPtr contactListener;

	void Start()
	{
		contactListener = LPAPIContacts.SetContactListener(IntPtr.Zero);
		Engine.Print("[physics] contact listener opened");
	}

	void Update()
	{
		LPAPIContacts.UpdateContactListener(contactListener);
	}
}

public class LPBody : MonoBehaviour
{
	public void Initialise(LPManager manager)
	{
		Engine.Print($"[physics] {name} body initialised");
	}
}

public class LPFixture : MonoBehaviour
{
	public void Delete()
	{
		Engine.Print($"[physics] {name} {GetType().Name} deleted");
		Destroy(this);
	}
}

public class LPFixtureBox : LPFixture
{
	public Vector2 Size = new Vector2(1, 1);
}

public class LPFixtureCircle : LPFixture { }
public class LPFixturePoly : LPFixture { }
