/*
 * Keeps this UI element over a world-space target each frame by converting the target's position
 * to viewport coordinates and scaling them by the canvas size.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveToTargetUI : MonoBehaviour
{
    public Transform _target;
    public RectTransform _myTr;
    public Camera _camera;
    public RectTransform _canvas;

	void Start ()
    {
        _myTr = GetComponent<RectTransform>();
	}
	
	void Update ()
    {
        _myTr.anchoredPosition = UIPosition(_canvas, _camera, _target.position);
	}


    Vector2 UIPosition(RectTransform canvas, Camera camera, Vector3 pos)
    {
        Vector2 screenPos = camera.WorldToViewportPoint(pos);
        // Viewport x runs from 0 to 1, so 0.5 on an 800-wide canvas gives 400.
        screenPos.x = screenPos.x * canvas.sizeDelta.x;
        screenPos.y = screenPos.y * canvas.sizeDelta.y;
        return screenPos;
    }
}
