/*
 * Keeps the player's settings in a lazily loaded singleton, read from setting.xml with
 * XmlSerializer or given defaults when the file is absent. A purchase adds cash and gold and then
 * writes the whole object back. addGold alone changes memory only, so it persists only if save
 * follows.
 */
using System.IO;
using System.Xml.Serialization;

public class GameSetting {
    public enum BANK_SOURCE { TOPBAR }

    const string FILE_NAME = "setting.xml";
    static XmlSerializer serializer = new(typeof(GameSetting));
    static GameSetting instance;

    public PlayerConfiguration playerConfiguration = new();
    public bool isTutorialsOver;
    public BANK_SOURCE bankSource;

    public static GameSetting GetInstance() {
        if (instance == null) {
            instance = File.Exists(FILE_NAME) ? (GameSetting)serializer.Deserialize(new StringReader(File.ReadAllText(FILE_NAME))) : new();
        }
        return instance;
    }

    public void addGold(int gold) {
        playerConfiguration.resource.gold += gold;
    }

    public void purchaseSingleResource(Resource resource) {
        playerConfiguration.resource.cash += resource.cash;
        addGold(resource.gold);
        save();
    }

    public void save() {
        using Stream stream = File.Create(FILE_NAME);
        serializer.Serialize(stream, this);
    }
}
