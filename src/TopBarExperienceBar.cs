/// <summary>
/// Fills its sprite to the top bar's experience rate on updateData.
/// </summary>
public class TopBarExperienceBar : UnityEngine.MonoBehaviour {
    public TopBarLogic topBarLogic;
    public UISprite bar;

    public void updateData() {
        bar.fillAmount = topBarLogic.GetExperienceRate();
    }
}
