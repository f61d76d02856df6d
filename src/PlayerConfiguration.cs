/// <summary>
/// Each 100 experience adds a level, starting from 1. So 250 gives level 3 and rate 0.5.
/// </summary>
public class PlayerConfiguration {
    public Resource resource = new();
    public int experience;

    public int GetLevel() {
        return experience / 100 + 1;
    }

    public float GetLevelRate() {
        return experience % 100 / 100f;
    }
}
