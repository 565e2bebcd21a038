/*
 * Pooled grid slot with a box collider. Born places and activates it, and SetItem and ClearItem
 * keep fill and item in step. As a MergeManager.Clickable it answers hit tests; its mouse
 * handlers, Swap and Merge have empty bodies.
 */
using UnityEngine;


public class PlaceMerge : MonoBehaviour, Dalsaza.Tool.ObjectPool.ObjectPoolInterface, MergeManager.Clickable
{
    public BoxCollider2D box;
    public bool fill;
    public ItemMerge item;



    public void Awake()
    {
        box = GetComponent<BoxCollider2D>();
    }
    public void Born(Vector2 _pos)
    {
        transform.position = _pos;
        gameObject.SetActive(true);
    }


    public void Swap(ItemMerge _item)
    {
       
    }

    public void Merge(ItemMerge _item)
    {
       
       
    }

    public bool GetState()
    {
        return gameObject.activeSelf;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    internal void SetItem(ItemMerge _item)
    {
        fill = true;
        item = _item;
    }

    internal void ClearItem()
    {
        item = null;
        fill = false;
    }

    public bool ClickableChekClick(Vector2 _pos)
    {
        // Unlike ItemMerge, this hit test does not exclude an inactive slot.
        return box.OverlapPoint(_pos);
    }

    public void ClickableOnMouseDown(Vector2 _pos)
    {
    }

    public void ClickableOnMouseUp(Vector2 _pos)
    {
    }

    public void ClickableOnMouse(Vector2 _pos)
    {

    }
}
