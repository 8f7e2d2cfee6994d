/*
 * Saves and loads the player's state as XML in one fixed file under Unity's persistent data
 * folder. SaveData gathers the current user, that user's stores and the controller's private-life
 * list into a SaveDataClass, serializes it, then overwrites the file. LoadData reads the file back
 * with a serializer whose root matches the XmlRoot declared on SaveDataClass. On a caught error,
 * both methods log it, and SaveData returns false while LoadData returns null.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

public class PlayerSaveData : MonoBehaviour {
	
    private static SaveDataClass SDC;

    public static string nameOfTheFileToSave = Application.persistentDataPath + "/PlayerData.gd";

    public static bool SaveData(GameController GController)
    {
        SaveDataClass SaveThis = new SaveDataClass();
        SaveThis.currentUser = User.currentUser;
        SaveThis.UserStores = User.currentUser.UserStores;
        SaveThis.UserPrivateLife = GController.UserPrivateLife;
        
        XmlSerializer xs = new XmlSerializer(typeof(SaveDataClass));
        // Serialized in memory first, so a failure leaves the previous save as it was.
        MemoryStream ms = new MemoryStream();
        try {
            xs.Serialize(ms, SaveThis);
        }
        catch (System.Exception ex) {
            Debug.Log ("ex: " + ex);
            return false;
        }
        FileStream fs = new FileStream(nameOfTheFileToSave, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
        // OpenOrCreate keeps an existing file's bytes, so truncating first stops a shorter new
        // document from leaving old trailing XML after it.
        fs.SetLength(0);
        ms.WriteTo(fs);
        fs.Close();
        
        return true;
    }
    
    public static SaveDataClass LoadData()
    {
        try
        {

            // The name and namespace here must match the XmlRoot on SaveDataClass, or files
            // written by SaveData will fail to load.
            XmlRootAttribute xRoot = new XmlRootAttribute();
            xRoot.ElementName = "SaveDataClass";
            xRoot.Namespace = "http://SaveDataClass.JaldeRex.Com";
            xRoot.IsNullable = false;

            XmlSerializer xs = new XmlSerializer(typeof(SaveDataClass), xRoot);
            
            using (Stream stream = new FileStream(nameOfTheFileToSave, FileMode.Open))
            {
                return (SaveDataClass)xs.Deserialize(stream);
            }

        }catch (System.Exception ex) {
			Debug.Log (ex);
			// A missing file also ends here, because FileMode.Open throws when the file does not
			// exist, so callers see null for "no save yet" as well.
			return null;
		}
    }

}
