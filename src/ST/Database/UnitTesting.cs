/*
 * On Awake, saves a profile named Default2 to the profiles table through the database assigned in
 * the inspector and logs the result Save returns. It then logs the count and the name of every
 * profile with an id above 0.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;

namespace ST.Database
{
	[AddComponentMenu("Scripts/UnitTesting")]
	public class UnitTesting : MonoBehaviour
	{
		public SimpleSQLManager database;

		private void Awake()
		{
			Profile p = new Profile();
			p.name = "Default2";
			int result = p.Save(database,"profiles");
			Debug.Log("Result:"+result);

			List<Profile> profiles = Profile.FindAll(database);
			Debug.Log("Profiles:"+profiles.Count);
			foreach(Profile profile in profiles)
			{
				Debug.Log("Profile:"+profile.name);
			}
		}

		private void Start()
		{
		}

		private void Update()
		{
		}
	}
}
