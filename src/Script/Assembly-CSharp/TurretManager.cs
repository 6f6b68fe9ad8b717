/*
 * Holds the turret data for the whole game. Awake keeps the object alive across scene loads and
 * starts loading the turret XML into TurretInfo objects. The static loadedTurrets flag tells other
 * code when the array is ready. The file comes from streaming assets until the fristReadTurrets
 * key exists and from persistent data after that. SaveTurrets sets that key, writes current values
 * back into the XML by element position and saves to persistent data, so later loads use the saved
 * copy.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Linq;

public class TurretManager : MonoBehaviour
{
    public TurretInfo[] turrets;
    public static bool loadedTurrets = false;


    void Awake()
    {
        this.transform.name = "TurretManager";
        // Keeps this object and its turrets array across scene changes.
        DontDestroyOnLoad(this.gameObject);
        StartCoroutine(LoadTurrets());
    }

    public IEnumerator LoadTurrets()
    {
        // Cleared first so code polling the flag waits during a reload; it turns true only after
        // every turret has been parsed.
        loadedTurrets = false;
        string filePath;
        if (PlayerPrefs.HasKey("fristReadTurrets"))
        {
            filePath = Path.Combine(Application.persistentDataPath, "turretsInfo.xml");
        }
        else
        {
            filePath = Path.Combine(Application.streamingAssetsPath, "turretsInfo.xml");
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

        // Each child of the root is one turret, and each turret's children are its fields.
        XElement xmlNov = XElement.Parse(xmlString);
        IEnumerable<XElement> xmls = xmlNov.Elements();
        int numberOfTurrets = xmls.Count();
        turrets = new TurretInfo[numberOfTurrets];


        string helpString = String.Empty;
        string anotherHelpString = String.Empty;

        int innerForNumber = 0, anotherInnerForNumber = 0, lastInerForNumber;

        for (int i = 0; i < numberOfTurrets; i++)
        {
            turrets[i] = new TurretInfo();
            helpString = anotherHelpString = String.Empty;

            IEnumerable<XElement> helpXmls = xmls.ElementAt(i).Elements();
            innerForNumber = helpXmls.Count();

            // Plain children add their value followed by "!". A child whose name contains
            // upgradeInfo is instead turned into Name;Value pairs, with pairs joined by "|" and
            // upgrade entries separated by "#".
            for (int j = 0; j < innerForNumber; j++)
            {
                if (helpXmls.ElementAt(j).Name.ToString().Contains("upgradeInfo"))
                {
                    IEnumerable<XElement> anotherHelpXmls = helpXmls.ElementAt(j).Elements();
                    anotherInnerForNumber = anotherHelpXmls.Count();

                    IEnumerable<XElement> lastHelpXmls;
                    // Every upgrade entry except the last ends with "#". The last is handled after
                    // this loop without a terminator, so upgradeInfo needs at least one child, and
                    // each child needs at least one element.
                    for (int k = 0; k < (anotherInnerForNumber - 1); k++)
                    {
                        lastHelpXmls = anotherHelpXmls.ElementAt(k).Elements();
                        lastInerForNumber = lastHelpXmls.Count();

                        for (int Id = 0; Id < (lastInerForNumber - 1); Id++)
                        {
                            anotherHelpString += lastHelpXmls.ElementAt(Id).Name.ToString();
                            anotherHelpString = anotherHelpString + ";" + lastHelpXmls.ElementAt(Id).Value + "|";
                        }

                        anotherHelpString += lastHelpXmls.ElementAt(lastInerForNumber - 1).Name.ToString();
                        anotherHelpString = anotherHelpString + ";" + lastHelpXmls.ElementAt(lastInerForNumber - 1).Value + "#";
                    }


                    lastHelpXmls = anotherHelpXmls.ElementAt(anotherInnerForNumber - 1).Elements();
                    lastInerForNumber = lastHelpXmls.Count();

                    for (int p = 0; p < (lastInerForNumber - 1); p++)
                    {
                        anotherHelpString += lastHelpXmls.ElementAt(p).Name.ToString();
                        anotherHelpString = anotherHelpString + ";" + lastHelpXmls.ElementAt(p).Value + "|";
                    }

                    anotherHelpString += lastHelpXmls.ElementAt(lastInerForNumber - 1).Name.ToString();
                    anotherHelpString = anotherHelpString + ";" + lastHelpXmls.ElementAt(lastInerForNumber - 1).Value;
                }
                else
                {
                    helpString = helpString + helpXmls.ElementAt(j).Value + "!";
                }
            }

            // The upgrade text is appended after all plain values, wherever upgradeInfo sits among
            // the children. For example, Damage 5, upgradeInfo {Cost 10, Dmg 2}{Cost 20, Dmg 4},
            // Level 1 gives "5!1!Cost;10|Dmg;2#Cost;20|Dmg;4".
            turrets[i].ParseString(helpString + anotherHelpString);
        }
        loadedTurrets = true;
    }


    /// <summary>
    /// Reads the current XML as a template, overwrites its values from the turrets array and saves
    /// it. Run it only after LoadTurrets has filled turrets.
    /// </summary>
    public IEnumerator SaveTurrets()
    {
        string filePath;
        if (PlayerPrefs.HasKey("fristReadTurrets"))
        {
            filePath = Path.Combine(Application.persistentDataPath, "turretsInfo.xml");
        }
        else
        {
            filePath = Path.Combine(Application.streamingAssetsPath, "turretsInfo.xml");
            // Once set, both coroutines read the persistent copy that this method writes below.
            PlayerPrefs.SetInt("fristReadTurrets", 1);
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

        // Save!!
        for (int i = 0; i < turrets.Length; i++)
        {
            IEnumerable<XElement> helpXml = xmls.ElementAt(i).Elements();

            //<BonusMoney>0.00</BonusMoney>
            helpXml.ElementAt(0).Value = turrets[i].BonusMoney.ToString();
            //<Bought>false</Bought>
            helpXml.ElementAt(1).Value = turrets[i].Bought.ToString();
            //<CriticalChance>0.00</CriticalChance>
            helpXml.ElementAt(2).Value = turrets[i].CriticalChance.ToString();
            //<CriticalMultiplier>0.00</CriticalMultiplier>
            helpXml.ElementAt(3).Value = turrets[i].CriticalMultiplier.ToString();
            //<Damage>0.00</Damage>
            helpXml.ElementAt(4).Value = turrets[i].Damage.ToString();
            //<FireRate>0.00</FireRate>
            helpXml.ElementAt(5).Value = turrets[i].FireRate.ToString();
            //<Homing>0.00</Homing>
            helpXml.ElementAt(6).Value = turrets[i].Homing.ToString();
            //<Level>0</Level>
            helpXml.ElementAt(7).Value = turrets[i].Level.ToString();
            //<MaxHealth>0.00</MaxHealth>
            helpXml.ElementAt(8).Value = turrets[i].MaxHealth.ToString();
            //<Name/>
            helpXml.ElementAt(9).Value = turrets[i].Name.ToString();
            //<OverTimeDamage>0.00</OverTimeDamage>
            helpXml.ElementAt(10).Value = turrets[i].OverTimeDamage.ToString();
            //<OverTimeDuration>0.00</OverTimeDuration>
            helpXml.ElementAt(11).Value = turrets[i].OverTimeDuration.ToString();
            //<ScatterTip>0</ScatterTip>
            helpXml.ElementAt(12).Value = turrets[i].ScatterTip.ToString();
            //<ScatterCount>0.00</ScatterCount>
            helpXml.ElementAt(13).Value = turrets[i].ScatterCount.ToString();
            //<SplashRadius>0.00</SplashRadius>
            helpXml.ElementAt(14).Value = turrets[i].SplashDamage.ToString();
            //<SplashMultiplier>0.00</SplashMultiplier>
            helpXml.ElementAt(15).Value = turrets[i].SplashRadius.ToString();
            //<StunChance>0.00</StunChance>
            helpXml.ElementAt(16).Value = turrets[i].StunChance.ToString();
            //<StunDuration>0.00</StunDuration>
            helpXml.ElementAt(17).Value = turrets[i].StunDuration.ToString();
            //<Unlocked>false</Unlocked>
            helpXml.ElementAt(18).Value = turrets[i].Type.ToString();
            helpXml.ElementAt(19).Value = turrets[i].Unlocked.ToString();
        }


        // The save always goes to persistent data, whichever file was read above.
        filePath = Path.Combine(Application.persistentDataPath, "turretsInfo.xml");
        xmlNov.Save(filePath);
    }

}
