/*
 * Loads and saves the level data of one universe, numbered 1 to 3, as LevelInfo objects built from
 * an XML file named after that number. The file comes from streaming assets until SaveLevels has
 * run once for that universe and set its fristReadLevels key, and from persistent data after that;
 * saving always writes to persistent data. LoadLevels flattens each level element into a delimited
 * string for LevelInfo.ParseString. SaveLevels writes fields back by element position, so it needs
 * levels filled by LoadLevels first. The class is not a MonoBehaviour, so a component must start
 * both coroutines.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Linq;

public class UniversumManager
{
    public LevelInfo[] levels;
    public int universum;


    /// <summary>
    /// The constructor stores only 1, 2 or 3; any other value, such as 0 or 4, falls back to 1.
    /// </summary>
    public UniversumManager(int val)
    {
        if (val <= 0 || val > 3) {
            universum = 1;
        }
        else {
            universum = val;
        }
    }


    public IEnumerator LoadLevels()
    {
        string filePath;
        // Both the key and the file name carry the universe number, so each universe switches to
        // its persistent copy separately.
        if (PlayerPrefs.HasKey("fristReadLevels" + universum))
        {
            filePath = Path.Combine(Application.persistentDataPath, "planets" + universum + "Info.xml");
        }
        else
        {
            filePath = Path.Combine(Application.streamingAssetsPath, "planets" + universum + "Info.xml");
        }

        string xmlString;
        // URL paths, as streamingAssetsPath can be on some platforms, are fetched with WWW; plain
        // paths are read from disk.
        if (filePath.Contains("://"))
        {
            WWW www = new WWW(filePath);
            yield return www;
            xmlString = www.text;
            www.Dispose();
        }
        else
        {
            xmlString = File.ReadAllText(filePath);
        }

        XElement xmlNov = XElement.Parse(xmlString);
        IEnumerable<XElement> xmls = xmlNov.Elements();
        int lvlnumber = xmls.Count();
        levels = new LevelInfo[lvlnumber];

        string helpString = String.Empty;
        int innerCount;
        // Each level's children, except the last two, add their value followed by "!". The
        // second-to-last child's children are joined by "|" and closed by "!", and the last
        // child's children are joined by "|". For example, true, 2, {a, b}, {c, d} gives
        // "true!2!a|b!c|d". This needs at least two children, and the last two must each have at
        // least one child.
        for (int i = 0; i < lvlnumber; i++)
        {
            levels[i] = new LevelInfo();
            helpString = String.Empty;

            IEnumerable<XElement> xmls2 = xmls.ElementAt(i).Elements();
            int lvlnumber2 = xmls2.Count();
            for (int j = 0; j < (lvlnumber2 - 2); j++)
            {
                helpString = helpString + xmls2.ElementAt(j).Value + "!";
            }

            IEnumerable<XElement> nextHelp = xmls2.ElementAt(lvlnumber2 - 2).Elements();
            innerCount = nextHelp.Count();
            for (int j = 0; j < (innerCount - 1); j++)
            {
                helpString = helpString + nextHelp.ElementAt(j).Value + "|";
            }
            helpString = helpString + nextHelp.ElementAt(innerCount - 1).Value + "!";

            nextHelp = xmls2.ElementAt(lvlnumber2 - 1).Elements();
            innerCount = nextHelp.Count();
            for (int j = 0; j < (innerCount - 1); j++)
            {
                helpString = helpString + nextHelp.ElementAt(j).Value + "|";
            }
            helpString = helpString + nextHelp.ElementAt(innerCount - 1).Value;
            levels[i].ParseString(helpString);
        }
    }


    /// <summary>
    /// Reads the current XML, overwrites its values from levels and saves the result to persistent
    /// data.
    /// </summary>
    public IEnumerator SaveLevels()
    {
        string filePath;
        if (PlayerPrefs.HasKey("fristReadLevels" + universum))
        {
            filePath = Path.Combine(Application.persistentDataPath, "planets" + universum + "Info.xml");
        }
        else
        {
            filePath = Path.Combine(Application.streamingAssetsPath, "planets" + universum + "Info.xml");
            PlayerPrefs.SetInt("fristReadLevels" + universum, 1);
        }

        string xmlString;
        if (filePath.Contains("://"))
        {
            WWW www = new WWW(filePath);
            yield return www;
            xmlString = www.text;
            www.Dispose();
        }
        else
        {
            xmlString = File.ReadAllText(filePath);
        }

        XElement xmlNov = XElement.Parse(xmlString);
        IEnumerable<XElement> xmls = xmlNov.Elements();
        IEnumerable<XElement> helpXml;
        string helpString = String.Empty;
        // Level i is the i-th root child, and every field is matched by child index, not by name.
        for (int i = 0; i < levels.Length; i++)
        {
            helpString = String.Empty;

            // Joins the enemy names with ";", so Speeder, Basher, Blazer becomes
            // "Speeder;Basher;Blazer".
            for (int j = 0; j < levels[i].FirstMission.EnemysOnMission.Length - 1; j++)
            {
                helpString = helpString + levels[i].FirstMission.EnemysOnMission[j] + ";";
            }
            helpString += levels[i].FirstMission.EnemysOnMission[levels[i].FirstMission.EnemysOnMission.Length - 1];
            helpXml = xmls.ElementAt(i).Elements();

            //<Unlocked>false</Unlocked>
            helpXml.ElementAt(0).Value = levels[i].Unlocked.ToString();
            //<HasActiveEvent>false</HasActiveEvent>
            helpXml.ElementAt(1).Value = levels[i].Eventable.ToString();
            //<StarNumber>0</StarNumber>
            helpXml.ElementAt(2).Value = levels[i].StarNumber.ToString();
            //<ActiveEventNumber>false</ActiveEventNumber>
            helpXml.ElementAt(3).Value = levels[i].HasActiveEvent.ToString();
            //<Expires>9/1/2014 12:45:52 AM</Expires>
            helpXml.ElementAt(5).Value = levels[i].Expires.ToString();

            // Child 6 holds the first mission and child 7 the active event. Both use the same
            // 13-field order written below.
            IEnumerable<XElement> helpXml2 = helpXml.ElementAt(6).Elements();

            //				<Unlocked>true</Unlocked>
            helpXml2.ElementAt(0).Value = levels[i].FirstMission.Unlocked.ToString();
            //				<Passed>false</Passed>
            helpXml2.ElementAt(1).Value = levels[i].FirstMission.Passed.ToString();
            //			    <Name/>
            helpXml2.ElementAt(2).Value = levels[i].FirstMission.Name;
            //				 <CoinReward>0.00</CoinReward>
            helpXml2.ElementAt(3).Value = levels[i].FirstMission.CoinReward.ToString();
            //				<SpecialReward/>
            helpXml2.ElementAt(4).Value = levels[i].FirstMission.SpecialReward;
            //				<Description/>
            helpXml2.ElementAt(5).Value = levels[i].FirstMission.Description;
            //				<EnemysOnMission>Speeder;Basher;Blazer;Striker;Destroyer</EnemysOnMission>
            helpXml2.ElementAt(6).Value = helpString;
            //				<MissionType/>
            helpXml2.ElementAt(7).Value = levels[i].FirstMission.MissionType;
            //				<Difficulty>0</Difficulty>
            helpXml2.ElementAt(8).Value = levels[i].FirstMission.Difficulty.ToString();
            //				<isEvent>false</isEvent>
            helpXml2.ElementAt(9).Value = levels[i].FirstMission.IsEvent.ToString();
            //				<BonusMissionType/>
            helpXml2.ElementAt(10).Value = levels[i].FirstMission.BonusMissionType;
            //				<BonusMissionDescription/>
            helpXml2.ElementAt(11).Value = levels[i].FirstMission.BonusMissionDescription;
            //				<BonusRewards/>
            helpXml2.ElementAt(12).Value = levels[i].FirstMission.BonusRewards;

            // Cleared so the active event's enemy list is built fresh rather than appended to the
            // first mission's.
            helpString = String.Empty;
            helpXml2 = helpXml.ElementAt(7).Elements();

            for (int j = 0; j < levels[i].ActiveEvent.EnemysOnMission.Length - 1; j++)
            {
                helpString = helpString + levels[i].ActiveEvent.EnemysOnMission[j] + ";";
            }
            helpString += levels[i].ActiveEvent.EnemysOnMission[levels[i].ActiveEvent.EnemysOnMission.Length - 1];

            //			<Unlocked>false</Unlocked>
            helpXml2.ElementAt(0).Value = levels[i].ActiveEvent.Unlocked.ToString();
            //<Passed>false</Passed>
            helpXml2.ElementAt(1).Value = levels[i].ActiveEvent.Passed.ToString();
            //			    <Name/>
            helpXml2.ElementAt(2).Value = levels[i].ActiveEvent.Name;
            //				 <CoinReward>0.00</CoinReward>
            helpXml2.ElementAt(3).Value = levels[i].ActiveEvent.CoinReward.ToString();
            //				<SpecialReward/>
            helpXml2.ElementAt(4).Value = levels[i].ActiveEvent.SpecialReward;
            //				<Description/>
            helpXml2.ElementAt(5).Value = levels[i].ActiveEvent.Description;
            //				<EnemysOnMission>Speeder;Basher;Blazer;Striker;Destroyer</EnemysOnMission>
            helpXml2.ElementAt(6).Value = helpString;
            //				<MissionType/>
            helpXml2.ElementAt(7).Value = levels[i].ActiveEvent.MissionType;
            //				<Difficulty>0</Difficulty>
            helpXml2.ElementAt(8).Value = levels[i].ActiveEvent.Difficulty.ToString();
            //				<isEvent>false</isEvent>
            helpXml2.ElementAt(9).Value = levels[i].ActiveEvent.IsEvent.ToString();
            //				<BonusMissionType/>
            helpXml2.ElementAt(10).Value = levels[i].ActiveEvent.BonusMissionType;
            //				<BonusMissionDescription/>
            helpXml2.ElementAt(11).Value = levels[i].ActiveEvent.BonusMissionDescription;
            //				<BonusRewards/>
            helpXml2.ElementAt(12).Value = levels[i].ActiveEvent.BonusRewards;
			helpString = String.Empty;
        }

        // The save always goes to persistent data, whichever file was read above.
        filePath = Path.Combine(Application.persistentDataPath, "planets" + universum + "Info.xml");
        xmlNov.Save(filePath);
    }

}
