/*
 * Updates the next-ball icon whenever TableModel.TargetedBall changes, choosing the sprite and
 * alpha by its value.
 */
namespace Assets.Scripts.Billiards.Modules.Table
{
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

public class NextBallController : StrangeBehaviour
{
    [Inject]
    public TableModel TableModel { get; set; }
    
    [SerializeField]
    private TextureRepository repository;

    [SerializeField]
    Sprite redBallSprite;

    [SerializeField]
    Sprite questionBallSprite;

    [SerializeField]
    private Image image;

    protected override void Start()
    {
        base.Start();

        this.TableModel.TargetedBall.ValueChanged += onValueChanged;
    }

    protected override void OnDestroy()
    {
        this.TableModel.TargetedBall.ValueChanged -= onValueChanged;

        base.OnDestroy();
    }

    void onValueChanged()
    {
        image.enabled = true;
        // Negative values show the red-ball sprite, 0 shows a question-mark sprite at alpha
        // 90/255, and 1 to 6 load a repository texture named by the number (4 gives "snooker4").
        // Values of 7 or more keep the previous sprite and color but still enable the image.
        if (TableModel.TargetedBall < 0)
        {
            image.sprite = redBallSprite;
            image.color = new Color(1, 1, 1, 1);
        }
        else if (TableModel.TargetedBall == 0)
        {
            image.sprite = questionBallSprite;
            image.color = new Color(1, 1, 1, 90f / 255f);
        }
        else if(TableModel.TargetedBall < 7) {
            image.sprite = this.repository.GetTextureByName("snooker" + TableModel.TargetedBall.Value);
            image.color = new Color(1, 1, 1, 1);
        }
    }
}
}
