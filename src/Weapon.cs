using System.Xml.Serialization;
using UnityEngine;
using SimpleSQL;
//This class holds all information about a weapon, and is 
//designed to be used with the SimpleSQL (REQUIRED!) Plugin
    public class Weapon{

        public Weapon(){		
		}
        /// <summary>
        /// This key has no AutoIncrement, so the ID stored is whatever the caller assigns.
        /// </summary>
        [PrimaryKey]
         public int WeaponID {get; set;}
         public string WeaponName {get; set;}
         public float Damage {get; set;}
         public float Cost {get; set;}
         public float Weight {get; set;}
         public int WeaponTypeID {get; set;}
        public string WeaponTypeDescription { get; set; }
}
