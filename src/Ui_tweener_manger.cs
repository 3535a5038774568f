/*
 * Keeps a static reference to itself in Start and wraps a DOTween call that slides a
 * RectTransform's anchored position to a target.
 */
using UnityEngine;
using DG.Tweening;

public class Ui_tweener_manger : MonoBehaviour
{
    public static Ui_tweener_manger instance;
    public RectTransform topPanel = null;
    public RectTransform bottomPanel = null;
    public RectTransform paintshop = null;

    
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    void MoveUI(RectTransform rectTransform , Vector2 position , float moveTime , float delayTime , Ease ease)
    {
        // DOAnchorPos moves over moveTime seconds, and SetDelay holds back the start by delayTime
        // seconds.
        rectTransform.DOAnchorPos(position , moveTime).SetDelay(delayTime).SetEase(ease);
    }
}
