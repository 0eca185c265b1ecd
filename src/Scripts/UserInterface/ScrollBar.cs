using UnityEngine;
using System.Collections.Generic;

// Scrolls a list of items laid out along one axis of this object.
// Units are those of the 3-D user interface (the screen is 10 high, 15 wide): the items of a page share `length`,
// starting `start` from the object's origin, along +x (horizontal bars) or -y (vertical lists).
public class ScrollBar : MonoBehaviour
{
	public float movingDistant = 0f;	// how far the list moved in the last frame; ~0 at rest

	private float _start;
	private float _length = 1f;
	private float _sensitivity = 1f;	// units per pixel of drag
	private float _spacing = 1f;
	private float _frameWidth;
	private int _itemCount;
	private bool _isHorizontal;
	private bool _isPositiveDirection;
	private float _scrollPos;
	private float _targetScrollPos;
	private List<GameObject> _items = new List<GameObject>();

	public void setup(float start, float length, float sensitivity, int itemCountPerPage, int itemCount, bool isHorizontal, bool isPositiveDirection)
	{
		_start = start;
		_length = length;
		_sensitivity = sensitivity;
		_spacing = length / itemCountPerPage;
		_itemCount = itemCount;
		_isHorizontal = isHorizontal;
		_isPositiveDirection = isPositiveDirection;
		_items.Clear();
		resetScrolling();
	}

	public void additionalFrameWidth(float width)
	{
		_frameWidth = width;
	}

	public void insertItemAt(GameObject item, int index)
	{
		item.transform.parent = transform;
		_items.Insert(Mathf.Min(index, _items.Count), item);
		layout();
	}

	// delta: the finger's move in pixels along the list's axis
	public void moveTargetScrollPos(float delta)
	{
		float sign = _isPositiveDirection ? 1f : -1f;
		_targetScrollPos = Mathf.Clamp(_targetScrollPos - sign * delta * _sensitivity, 0f, maxScrollPos());
	}

	public void resetScrolling()
	{
		_scrollPos = _targetScrollPos = 0f;
		movingDistant = 0f;
		layout();
	}

	public bool isScrolledToMin()
	{
		return _scrollPos <= 0.01f;
	}

	public bool isScrolledToMax()
	{
		return _scrollPos >= maxScrollPos() - 0.01f;
	}

	void Update()
	{
		float previous = _scrollPos;
		_scrollPos = Mathf.Lerp(_scrollPos, _targetScrollPos, 0.3f);
		if (Mathf.Abs(_targetScrollPos - _scrollPos) < 0.001f) {
			_scrollPos = _targetScrollPos;
		}
		movingDistant = _scrollPos - previous;
		if (movingDistant != 0f) {
			layout();
		}
	}

	private float maxScrollPos()
	{
		return Mathf.Max(0f, Mathf.Max(_itemCount, _items.Count) * _spacing + _frameWidth - _length);
	}

	private void layout()
	{
		float sign = _isPositiveDirection ? 1f : -1f;
		for (int i = 0; i < _items.Count; i++) {
			if (_items[i] == null) continue;
			float p = sign * (_start + _spacing * (i + 0.5f) - _scrollPos);
			_items[i].transform.localPosition = _isHorizontal ? new Vector3(p, 0f, 0f) : new Vector3(0f, p, 0f);
		}
	}
}
