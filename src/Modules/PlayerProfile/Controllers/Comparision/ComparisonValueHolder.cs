/*
 * Shows a number as text and colours it against a paired holder: the higher value gets
 * higherColor, the other gets otherColor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision
{
  public class ComparisonValueHolder : MonoBehaviour
  {
    [SerializeField]
    private ComparisonValueHolder comparedValue;
    [SerializeField]
    private Color higherColor = new Color(0.2f, 0.7f, 0.2f, 1f);
    [SerializeField]
    private Color otherColor = Color.white;

    private float value;

    public void SetValue(float value, string valueString)
    {
      this.value = value;
      GetComponent<Text>().text = valueString;
      if (comparedValue != null)
      {
        Compare();
        // The partner is recoloured too, because its result depends on this value.
        comparedValue.Compare();
      }
    }

    private void Compare()
    {
      // The test is strictly greater, so on equal values both sides get otherColor.
      GetComponent<Text>().color = value > comparedValue.value ? higherColor : otherColor;
    }
  }
}
