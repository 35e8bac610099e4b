/*
 * Drives one clickable icon of a round. Once its opening animation finishes it spins a fixed step
 * every frame according to its rotate type. A single-touch click is judged by its item type.
 * Clicks go through the controller: its Interactable flag gates input, and right or wrong results
 * are reported to the view, which plays shared feedback and may clear and rebuild the round.
 * Controller must be assigned before clicks arrive or the color and texture indices are set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Game1Item : MonoBehaviour
{
    /// <summary>
    /// Degrees turned per frame, since Rotate runs from Update; at 60 frames per second that is 150
    /// degrees a second.
    /// </summary>
    private const float Angle = 2.5f;

    public Image icon;
    public GameObject clickEffect;
    public CommonAnimationNew openingShowCA;
    public GameObject iconContainer;
    public Game1Controller Controller { get; set; }
    public bool IsOpeningShowOver { get; set; }
    public Game1ItemType ItemType { get; set; }
    public Game1ItemRotateType RotateType { get; set; }

    public CommonAnimationNew ThisIsCorrectCA { get; private set; }
    public CommonAnimationNew ThisIsIncorrectCA{ get; private set; }
    public int ColorIndex
    {
        // Write-only; the value indexes the view's palette, so it must fall within
        // allPossibleColors.
        set => icon.color = Controller.View.allPossibleColors[value];
    }
    public int TextureIndex
    {
        set => icon.sprite = Controller.View.allPossibleTextures[value];
    }

    #region 事件
    private void OnClick(GameObject go)
    {
        // Clicks are ignored while the controller is locked, which each result handler below does
        // at once, and during multi-touch.
        if (!Controller.Interactable) return;
        if (InputUtil.InputUtils.GetTouchCount() > 1) return;
        switch (ItemType)
        {
            case Game1ItemType.Answer:
                OnAnswerClick();
                break;
            case Game1ItemType.IncorrectAnswer:
                // A wrong pick either rebuilds the round or lets the player keep trying, depending
                // on the round's IsRefresh flag.
                switch (Controller.Model.RoundConfig.IsRefresh)
                {
                    case true:
                        OnIncorrectAnswerClickWhenRefresh();
                        break;
                    case false:
                        OnIncorrectAnswerClickWhenContinue();
                        break;
                }
                break;
            case Game1ItemType.Nothing:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void OnAnswerClick()
    {
        AudioManager.Instance.PlayTempSound("GameRight",null, false, 1f, 0f);
        Controller.Interactable = false;
        clickEffect.gameObject.SetActive(true);
        // The end callback is set before the shared correct animation is activated. When that
        // callback runs, the right answer is reported, and half a second later the items are
        // destroyed and the round is reloaded.
        Controller.View.correctCA.lastEndAction = () =>
        {
            Controller.View.RightAction(1,-1);
            UIUtils.DelayExecuteAction(0.5f, () =>
            {
                UIUtils.DestroyChildren(Controller.View.itemsContainer.transform);
                Controller.InitObjects();
                Controller.View.StartCoroutine(Controller.LoadRoundSceneEnumerator());
            });
        };
        Controller.View.correctCA.gameObject.SetActive(true);
    }
    private void OnIncorrectAnswerClickWhenRefresh()
    {
        AudioManager.Instance.PlayTempSound("GameWrong",null, false, 1f, 0f);
        Controller.Interactable = false;
        clickEffect.gameObject.SetActive(true);
        // Highlights the round's real answer item so the player sees it before the round is
        // rebuilt 1.5 seconds later.
        Controller.Answer.ThisIsCorrectCA.PlayAll();
        Controller.View.redFlash.SetActive(true);
        Controller.View.incorrectCA.gameObject.SetActive(true);
        
        Controller.View.WrongAction(1,-1);
        UIUtils.DelayExecuteAction(1.5f, () =>
        {
            UIUtils.DestroyChildren(Controller.View.itemsContainer.transform);
            Controller.InitObjects();
            Controller.View.StartCoroutine(Controller.LoadRoundSceneEnumerator());
        });
    }
    private void OnIncorrectAnswerClickWhenContinue()
    {
        AudioManager.Instance.PlayTempSound("GameWrong",null, false, 1f, 0f);
        Controller.Interactable = false;
        clickEffect.gameObject.SetActive(true);
        
        Controller.View.redFlash.SetActive(true);
        ThisIsIncorrectCA.PlayAll();
        // Here the layout stays, so interaction comes back only through this callback when the
        // wrong animation ends.
        Controller.View.incorrectCA.lastEndAction = () => Controller.Interactable = true;
        Controller.View.incorrectCA.gameObject.SetActive(true);
        
        Controller.View.WrongAction(1,-1);
    }

    #endregion
    #region 生命周期
    private void Awake()
    {
        // Component order on iconContainer matters: the first CommonAnimationNew is the correct
        // effect, the second the incorrect one.
        var cas = iconContainer.GetComponents<CommonAnimationNew>();
        ThisIsCorrectCA = cas[0];
        ThisIsIncorrectCA = cas[1];
        openingShowCA.lastEndAction = () => IsOpeningShowOver = true;
    }

    private void Update()
    {
        if (!IsOpeningShowOver) return;
        Rotate();
    }

    private void Rotate()
    {
        switch (RotateType)
        {
            case Game1ItemRotateType.None:
                break;
            case Game1ItemRotateType.Clockwise:
                icon.transform.Rotate(Vector3.forward,-Angle);
                break;
            case Game1ItemRotateType.Counterclockwise:
                icon.transform.Rotate(Vector3.forward,Angle);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
    
    /// <summary>
    /// Adding on enable and removing on disable keeps the handler from piling up when the object is
    /// toggled.
    /// </summary>
    private void OnEnable() => UGUIEventListener.Get(gameObject).onClick += OnClick;
    private void OnDisable() => UGUIEventListener.Get(gameObject).onClick -= OnClick;

    #endregion
}
