/*
 * Context-menu commands for manual testing that change the current user's money, energy and first
 * store name.
 */
using UnityEngine;
using System;

public class AdminTests : MonoBehaviour 
{
	void Awake()
	{

	}

	#region Users Meatods

	[ContextMenu("Add Random Money")]
	void AddMoney()
	{
		// The integer Range excludes its maximum, so this adds 100 to 999.
		User.currentUser.UserMoney += UnityEngine.Random.Range(100, 1000);
	}

	[ContextMenu("Add Random Energy")]
	void AddEnerg()
	{
		User.currentUser.UserEnergy += UnityEngine.Random.Range(1, 10);
	}

	#endregion

	#region Store tests

	[ContextMenu("Change Store Name")]
	void ChangeStoreName()
	{
		// This requires at least one store at index 0.
		User.currentUser.UserStores[0].ChangeStoreName("JaldeRex");
	}

	#endregion

}
