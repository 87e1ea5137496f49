/*
 * Overlay panel that offers a reward after an exercise set. ShowReward posts a completed-exercise
 * story as JSON to a remote rewards service. If the reply contains an enhancement object, a
 * coroutine downloads its image, fills in the image and headline, and shows the panel. resourceUri
 * carries the offered reward from that reply to Redeem, which posts a claim with the profile
 * email. Update maps Escape and Return to the close and redeem buttons while the panel is enabled.
 */
using UnityEngine;
using System.Collections;
using HTTP;
using System;

public class AvoCarrot : View
{
	/// <summary>
	/// apiKey is appended to both endpoint URLs as a query parameter. ShowReward masks it with ***
	/// when it logs the URL.
	/// </summary>
	const string			apiKey = "YOUR_AVOCARROT_API_KEY";
	const string			postStoryURL = "https://avocarrot.com/api/v1/stories/?api_key="+apiKey;
	const string			postClaimURL = "https://avocarrot.com/api/v1/claims/?api_key="+apiKey;
	
	public static AvoCarrot instance;
	public iGUI.iGUIImage rewardImage;
	public iGUI.iGUITextarea rewardDescription;
	
	/// <summary>
	/// Holds the reward from the most recent story reply. Redeem sends whatever value this holds,
	/// null if no reply has set it.
	/// </summary>
	string resourceUri;
	
	void Awake()
	{
		instance = this;
		rewardDescription.value = string.Empty;
	}

	public void Show()
	{
		panel.setEnabled(true);
	}
	
	public void Hide()
	{
		panel.setEnabled(false);
		rewardImage.image = null;
		rewardDescription.value = string.Empty;
	}
	
	public void ShowReward()
	{
		// Hiding first clears any earlier reward image and text before the new request.
		Hide();
		Hashtable story = new Hashtable();
		Hashtable properties = new Hashtable();
		Hashtable storyObject = new Hashtable();
		story.Add("action","completed");
		story.Add("object", storyObject);
		// Builds the body {action, object: {name, properties: {day}}, userHash}.
		story.Add("userHash", Singleton<UserProfile>.instance.EncryptedUsername());
		storyObject.Add("name", "exercise_set");
		storyObject.Add("properties", properties);
		properties.Add("day", AppMain.instance.day);
		
		string ourPostData = JsonSerializer.Encode(story);
		Debug.Log(ourPostData);
		Hashtable headers = new Hashtable();
		headers.Add("Content-Type", "application/json");
		
		Debug.Log("url: "+postStoryURL.Replace(apiKey, "***"));
		Debug.Log("data: "+ourPostData);
		Debug.Log("headers: "+headers.ToString());
		
		Request request = new Request("POST", postStoryURL);
		request.AddHeader("Content-Type", "application/json");
		request.Text = ourPostData;
		
		// Inside the callback, malformed JSON or a missing enhancement key (which makes ToString
		// fail on null) throws. The catch logs the error and the panel stays hidden.
		request.Send((Request req) => 
		{
			try
			{
				Hashtable decode = (Hashtable)JSON.JsonDecode(req.response.Bytes);
				Debug.Log("Code = "+req.response.status);
				
				Debug.Log("json = "+JsonSerializer.Encode(decode));
			
				if (decode!=null)
				{
					
					Hashtable enhancement = decode["enhancement"] as Hashtable;
					if (enhancement!=null)
					{
						string campaign = enhancement["campaign"].ToString();
						string headline = enhancement["headline"].ToString();
						string id = enhancement["id"].ToString();
						string img = enhancement["img"].ToString();
						string providerName = enhancement["providerName"].ToString();
						resourceUri = enhancement["resourceUri"].ToString();
						Debug.Log("campaign = "+campaign);
						Debug.Log("headline = "+headline);
						Debug.Log("id = "+id);
						Debug.Log("img = "+img);
						Debug.Log("providerName = "+providerName);
						Debug.Log("resourceUri = "+resourceUri);
						StartCoroutine(ShowReward(campaign,headline,id,img,providerName,resourceUri));
					}
				}
			} 
			catch (Exception ex) 
			{
				Debug.Log("post story request error: "+ex.ToString());
			}
			return;
		});	
	}
	
	/// <summary>
	/// Only img and headline are used. The panel is shown only when the image downloads without
	/// error and yields a texture.
	/// </summary>
	IEnumerator ShowReward(string campaign, string headline, string id, string img, string providerName, string resourceUri)
    {
		Debug.Log("show reward: "+img);
		Analytics_Android.LogEvent("shown reward offer");
		WWW www = new WWW(img);
        yield return www;
		// check for errors
        if (www.error != null)
        {
            Debug.Log("Show reward request error: "+www.error);
        }
		else if (www.texture==null)
        {
            Debug.Log("Show reward request no image");
        }
		else															// success
        {
			Debug.Log("image loaded");
			rewardImage.image = www.texture;
			rewardDescription.value = headline;
			Show();
        }
	}
	
	IEnumerator PostClaim(string resourceUri, string achievementReason)
	{
		Hashtable claim = new Hashtable();
		claim.Add("reward",resourceUri);
		claim.Add("email",Singleton<UserProfile>.instance.email);
		claim.Add("userHash",Singleton<UserProfile>.instance.EncryptedUsername());
		claim.Add("achievementReason",achievementReason);
		
		
		string ourPostData = JsonSerializer.Encode(claim);
		Debug.Log(ourPostData);
		Hashtable headers = new Hashtable();
		headers.Add("Content-Type", "application/json");
		
		// ASCII encoding turns any non-ASCII character, for example in the email, into '?'.
		byte[] pData = System.Text.Encoding.ASCII.GetBytes(ourPostData.ToCharArray());
		
		// Passing post data makes WWW send a POST request.
		WWW www = new WWW(postClaimURL,pData,headers);
		yield return www;

		// check for errors
		if (www.error != null)
		{
		    Debug.Log("post claim request error: "+ www.error);
		}
		else
		{
		    Debug.Log("recieved: "+www.text);
		}
	}
	
	public void Redeem()
	{
		Analytics_Android.LogEvent("redeemed offer");
		StartCoroutine(PostClaim(resourceUri,"completing a set of exercises"));
	}
	
	public void RedeemButton_Click()
	{
		Debug.Log("redeem click");
		Hide();

		// A missing or invalid email opens EmailForm instead of posting the claim.
		// AppMain.overlayShown checks that form's panel too.
		if (Singleton<UserProfile>.instance.ValidEmail(Singleton<UserProfile>.instance.email))
		{
			Redeem();
		}
		else
		{
			Hide();
			EmailForm.instance.Show();
		}	
	}
	
	public void CloseButton_Click()
	{
		Analytics_Android.LogEvent("cancelled offer");
		Hide();
	}


	IEnumerator WaitClick()
	{
		// Waiting one frame keeps the panel enabled for the rest of the frame in which the key was
		// pressed, so AppMain.overlayShown still reports it during that frame.
		yield return null;
		CloseButton_Click();
	}

	IEnumerator WaitEnter()
	{
		yield return null;
		RedeemButton_Click();
	}

	void Update()
	{
		if (panel.enabled)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				StartCoroutine(WaitClick());
			}
		
			if (Input.GetKeyDown(KeyCode.Return))
			{
				StartCoroutine(WaitEnter());
			}
		}
	}
}
