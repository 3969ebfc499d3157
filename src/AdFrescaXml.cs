/*
 * Reads and writes the API key file Apikey.xml under Resources/AdFresca, and writes a fixed
 * Android manifest fragment under Plugins/_AdFresca. Getkey reads the file at runtime through
 * Resources.Load. SaveXmlFile writes it on disk with System.IO, first running CheckDirectory and
 * then CheckFile so the folders and a blank template exist before the file is loaded.
 * CreateManifest overwrites Manifest.xml with the text in txtManifest.
 */
using UnityEngine;
using System.Xml;

public class AdFrescaXml{
	
	/// <summary>
	/// This is the disk path of the asset that Getkey loads as "AdFresca/Apikey". Resources.Load
	/// takes a path under Resources without the extension.
	/// </summary>
	private static string txtPath = Application.dataPath + "/Resources/AdFresca/Apikey.xml";
	private static string txtManifestPath = Application.dataPath + "/Plugins/_AdFresca/";
	
	//This has about activity & AdFrescaService element
	//Andorid Manifest xml => http://developer.android.com/guide/topics/manifest/manifest-intro.html
	private static string txtManifest = "<!-- ACTIVITIES -->\n" +
			"	<activity android:name=\"com.adfresca.AdFrescaActivity\"></activity>\n" +
			"	<service android:name=\"org.openudid.OpenUDID_service\">\n" +
			"		<intent-filter>\n" +
			"			<action android:name=\"org.openudid.GETUDID\" />\n" +
			"		</intent-filter>\n" +
			"	</service>\n\n" +
			"<!-- META-DATA -->\n" +
			"<!-- PERMISSIONS -->\n" +
			"	<uses-permission android:name=\"android.permission.INTERNET\"/>\n" +
			"	<uses-permission android:name=\"android.permission.ACCESS_NETWORK_STATE\"/>\n" + 
			"	<uses-permission android:name=\"android.permission.WRITE_EXTERNAL_STORAGE\" />\n\n" +
			"<!-- FIND-REPLACE -->\n" +
			"	<fr><find><![CDATA[ForwardNativeEventsToDalvik\" android:value=\"false\" />]]></find><replace><![CDATA[ForwardNativeEventsToDalvik\" android:value=\"true\" />]]></replace></fr>";

	/// <summary>
	/// Expects a root element keys with a child named by platform, "IOS" or "ANDROID" as
	/// SaveXmlFile writes them. For example, Getkey("IOS") on
	/// &lt;keys&gt;&lt;IOS&gt;abc&lt;/IOS&gt;&lt;ANDROID/&gt;&lt;/keys&gt; returns abc.
	/// </summary>
	public static string Getkey(string platform)
	{
		//Get apiKey from .xml file.
		
		string result = string.Empty;
		TextAsset apiKeyOld = Resources.Load("AdFresca/Apikey") as TextAsset;
		
		if(apiKeyOld == null)
		{
			Debug.Log(" Please Waitting Importig Assets File! and Check Your Resource/AdFresca Folder Loading..");
			return string.Empty;
		}
		
		XmlDocument doc = new XmlDocument();
		// With a null XmlResolver, the parser does not resolve external entities or DTDs that the
		// text refers to.
		doc.XmlResolver = null;
		doc.LoadXml(apiKeyOld.text);
		
		//Read Keys node
		XmlNode node      = doc.SelectSingleNode("keys");
		
		XmlNode childNode = node.SelectSingleNode(platform);
		result = childNode.InnerText;
		
		return result;
	}
	
	/// <summary>
	/// XmlDocument.Save does not create missing folders, so both folders have to exist before
	/// CheckFile saves the template.
	/// </summary>
	private static void CheckDirectory()
	{
		if(!System.IO.Directory.Exists(Application.dataPath + "/Resources"))
		{
			System.IO.Directory.CreateDirectory(Application.dataPath + "/Resources");
			Debug.Log ("Resource Directory Not Exists! // Maked Directory");
		}
		
		if(!System.IO.Directory.Exists(Application.dataPath + "/Resources/AdFresca"))
		{
			System.IO.Directory.CreateDirectory(Application.dataPath + "/Resources/AdFresca");
			Debug.Log ("AdFresca Directory Not Exists! // Maked Directory");
		}
	}
	
	private static void CheckFile()
	{
		//Pre Condition : syncronouse CheckDirectory() call first.
		if(!System.IO.File.Exists(txtPath))
		{
			//XmlDocument can create xml templates
			XmlDocument doc = new XmlDocument();
			
			//Making xml element and attribute
			XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
			doc.AppendChild(xmldecl);
			
            XmlElement element1 = doc.CreateElement("keys");
			XmlElement element2 = doc.CreateElement("IOS");
			XmlElement element3 = doc.CreateElement("ANDROID");

			element2.InnerText = string.Empty;
			element3.InnerText = string.Empty;
			
			element1.AppendChild(element2);
			element1.AppendChild(element3);
			
			doc.AppendChild(element1);
			
			// This runs only when the file is missing, so existing keys are never replaced here.
			doc.Save(txtPath);
		}
	}
	
	/// <summary>
	/// Makes the folders and the empty file first where they are missing. RemoveAll also clears
	/// attributes on the root, then both keys are written in IOS, ANDROID order.
	/// </summary>
	public static void SaveXmlFile(string IOSKey, string ANDROIDKey)
	{
		CheckDirectory();
		CheckFile();
		
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.Load(txtPath);
		
		XmlElement root = doc.DocumentElement;
		// RemoveAll drops the old IOS and ANDROID children, so repeated saves do not pile up
		// duplicate elements.
		root.RemoveAll();
		
		XmlElement element2 = doc.CreateElement("IOS");
		XmlElement element3 = doc.CreateElement("ANDROID");
		 
		element2.InnerText = IOSKey;
		element3.InnerText = ANDROIDKey;
		root.AppendChild(element2);
		root.AppendChild(element3);
		  
		doc.AppendChild(root);
		
		doc.Save (txtPath);
	}
	
	
	/// <summary>
	/// Creates Plugins and then Plugins/_AdFresca where they are missing. Every call rewrites
	/// Manifest.xml in full.
	/// </summary>
	public static void CreateManifest()
	{
		if(!System.IO.Directory.Exists(Application.dataPath + "/Plugins"))
		{
			System.IO.Directory.CreateDirectory(Application.dataPath + "/Plugins");
			Debug.Log ("Plugins Directory Not Exists! // Maked Directory");
		}
		
		if(!System.IO.Directory.Exists(txtManifestPath))
		{
			System.IO.Directory.CreateDirectory(txtManifestPath);
			Debug.Log ("_AdFresca Directory Not Exists! // Maked Directory");
		}
		
		// File.CreateText truncates an existing file, and WriteLine adds a trailing newline after
		// the fragment.
		System.IO.StreamWriter mWriter = System.IO.File.CreateText(txtManifestPath + "Manifest.xml");
		mWriter.WriteLine(txtManifest);
		mWriter.Close();

		Debug.Log ("_AdFresca/Manifest.xml file Maked");
	}
}
