/*
 * Shows the privacy policy in a UI panel. The text is read at start from an XML resource, and the
 * panel is shown or hidden through its CanvasGroup. Opening the panel clears the menu's clickable
 * flag on Main Camera and closing sets it again, so menu clicks go through only while the panel is
 * hidden. The loaded link and email feed the two URL-opening handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

public class PrivacyPolicyLoader : MonoBehaviour
{
	public static PrivacyPolicyLoader instance;

	public CanvasGroup privacyPanel;
	public Text privacyPolicyTitleText, privacyPolicyText, privacyPolicyLink, privacyPolicyEmail;
	public GameObject contentHolder;

	private string textPrivacyPolicy = string.Empty;
	private string linkPrivacyPolicy = string.Empty;
	private string emailPrivacyPolicy = string.Empty;

	private void Awake()
	{
		// The first instance is kept. Any later copy destroys its own object and returns before
		// taking over the static field.
		if(instance != null) { Destroy(gameObject); return; }

		instance = this;
	}

	private void Start() 
	{
		DisablePanel ();

		privacyPolicyTitleText.text = "Privacy Policy";
		StartCoroutine(LoadPrivacy());
	}

	private IEnumerator LoadPrivacy()
	{
		ResourceRequest rr = Resources.LoadAsync<TextAsset>("privacy_policy");
		while(!rr.isDone) { yield return null; }
		TextAsset asset = (rr.asset as TextAsset);

		XElement root = XElement.Parse(asset.ToString());

		XElement resources = root.Element ("resources");

		IEnumerable<XElement> strings = root.Elements("string");

		// Only direct string children of the root are read, and each one must carry a name
		// attribute. The account name and body text are appended, in document order, into one
		// string.
		foreach(XElement s in strings)
		{
			if(s.Attribute("name").Value == "privacy_policy_link_text")
			{
				linkPrivacyPolicy = s.Element ("a").Value;
			}

			if(s.Attribute("name").Value == "name_of_account")
			{
				textPrivacyPolicy += s.Value;
			}

			if(s.Attribute("name").Value == "privacy_policy_body_text")
			{
				textPrivacyPolicy += s.Value;
			}

			if(s.Attribute("name").Value == "email")
			{
				emailPrivacyPolicy += s.Value;
			}
		}

		privacyPolicyLink.text = linkPrivacyPolicy;
		privacyPolicyText.text = textPrivacyPolicy;
		privacyPolicyText.supportRichText = true;
		privacyPolicyEmail.text = emailPrivacyPolicy;

		// Turning the holder off and on over the next frames makes its components run their
		// disable and enable callbacks again with the new text in place.
		contentHolder.SetActive(false);
		yield return null;
		contentHolder.SetActive(true);

		yield return null;

		contentHolder.SetActive(false);
		yield return null;
		contentHolder.SetActive(true);
	}

	public void DisablePanel()
	{
		privacyPanel.alpha = 0f;
		privacyPanel.blocksRaycasts = false;
		privacyPanel.interactable = false;

		GameObject.Find("Main Camera").GetComponent<BeginScript> ().clickable = true;
	}

	public void EnablePanel()
	{
		privacyPanel.alpha = 1f;
		privacyPanel.blocksRaycasts = true;
		privacyPanel.interactable = true;

		GameObject.Find("Main Camera").GetComponent<BeginScript> ().clickable = false;
	}

	public void GoToSitePrivacyPolicy()
	{
		Application.OpenURL(linkPrivacyPolicy);
	}

	public void GoToEmail()
	{
		// The mailto: prefix makes the platform open a mail client for the address.
		Application.OpenURL("mailto:" + emailPrivacyPolicy);
	}
}
