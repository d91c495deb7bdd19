/*
 * Upgrade step numbered 1, which seeds the fields table and field_options with fixed choices.
 * Update calls AddOptions once for each field, and each call saves a field with a name and icon
 * and then one option row per string. Magazine Size gets a field with no options.
 */
using System;
using UnityEngine;
using SimpleSQL;
using ST.Database;

namespace SimpleSQL
{
    [AddComponentMenu("Scripts/Version001")]
    public class Version001 : UpgradePath
    {
        public override int version
        {
            get
            {
                return 1;
            }
        }

        public override void Update(SimpleSQLManager database)
        {
            string[] weapon = new string[] { "Beretta PX4" };
            AddOptions(database, "Weapon Name","Tag 3D Icon", weapon);

            // Each string becomes one option row under the Type field, eleven in all.
            string[] weaponType = new string[] {"Pistol - Break Action Single"
                ,"Pistol - Single Action Revolver"
                ,"Pistol - Double Action Revolver"
                ,"Pistol - Semiautomatic"
                ,"Rifle - Single Shot"
                ,"Rifle - Semiautomatic"
                ,"Rifle - Bolt Action"
                ,"Rifle - Lever Action"
                ,"Rifle - Pump Action"
                ,"Rifle - Black Powder"
                ,"Pistol - Black Powder"};

            AddOptions(database,"Type","Gun 3D Icon",weaponType);

            string[] sights = new string[] { "Open Sights", "Scope", "Red Dot","Lazer" };

            AddOptions(database, "Sights","Sight 3D Icon", sights);


            string[] calibers = new string[] {
        ".22 LR"	,
        ".22 WMR"	 ,
        ".25 ACP" ,
        ".380 AUTO"  ,
         "9MM LUGER" ,
       "9MM MARAKOV"	    ,
        ".38 SPECIAL" ,
         ".357 MAGNUM" ,
        ".38 SUPER AUTO",
          ".357 SIG"    ,
        ".40 S&W"   ,
       "10MM AUTO",
        ".41 MAGNUM",
        ".44 MAGNUM",
        ".45 ACP",
         ".45 LONG COLT",
         ".454 CASULL",
         ".50 AE",
        ".500 S&W MAGNUM",
         ".17 HMR",
        ".223 REMINGTON",
        ".243 WINCHESTER",
        ".260 REMINGTON",
        "7MM REMINGTON MAGNUM",
        ".30-30 WINCHESTER",
        ".308 WINCHESTER",
        ".30-06 SPRINGFIELD",
        ".375 H&H MAGNUM",
        ".458 WINCHESTER MAGNUM"};

            AddOptions(database, "Caliber", "Bullet 3D Icon", calibers);

            // An empty array still creates the field, but no rows are added to field_options
            // because the loop in AddOptions does not run.
            AddOptions(database, "Magazine Size", "Magazine 3D Icon", new string[0]);
        }

        private void AddOptions(SimpleSQLManager database, string fieldName, string iconName, string[] options)
        {

            Field field = new Field();
            field.name = fieldName;
            field.icon = iconName;
            field.Save(database);

            // Each option takes field.id as read after field.Save, so the link relies on the key
            // the saved field holds. custom is 0 for all these seeded options.
            foreach (string item in options)
            {
                FieldOption option = new FieldOption();
                option.field = field.id;
                option.custom = 0;
             
                option.name = item;
                option.Save(database);

            }

        }
    }
}
