/*
 * Drag-and-merge piece bound to a spawned soldier. Born instantiates the soldier from
 * MergeSoldierData and parents this object under it, so the collider moves with the soldier.
 * Friendly pieces register as clickables with the merge manager. While a piece is held, it follows
 * the clamped mouse each LateUpdate. Dropping it on another piece of the same soldier type levels
 * up the held piece and hides the target. Hide unregisters the piece and destroys its soldier.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemMerge : MonoBehaviour , Dalsaza.Tool.ObjectPool.ObjectPoolInterface,MergeManager.Clickable
{
    /// <summary>
    /// Enemy True
    /// </summary>
    public bool isEnemy;
    /// <summary>
    /// True only while this piece is being dragged.
    /// </summary>
    public bool Select;
    public int value=1;
    public Characater characater;
    public CircleCollider2D box;
    /// <summary>
    /// 레이어 정렬
    /// </summary>
    public UnityEngine.Rendering.SortingGroup sortingGroup;
    public GameObject selectObj;
    Vector2 pos;
    public void LateUpdate()
    {
        if (Select)
        {
            pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // limitXPlayer and limitYPlayer hold the minimum in x and the maximum in y, which
            // keeps the dragged soldier inside the player's area.
            pos.x = Mathf.Clamp(pos.x, GameManager.mergeManager.limitXPlayer.x, GameManager.mergeManager.limitXPlayer.y);
            pos.y = Mathf.Clamp(pos.y, GameManager.mergeManager.limitYPlayer.x, GameManager.mergeManager.limitYPlayer.y);
            characater.transform.position = pos;
        }
    }
    public void FixedUpdate()
    {
        // Lower pieces draw on top: y 1.25 gives order -125, and y -0.5 gives 50.
        sortingGroup.sortingOrder=(int)( transform.position.y*(-100));
    }
    
    public void Born(Vector2 _Place, MergeSoldierData _data,bool _isenemy = false)
    {
        Select = false;
        gameObject.SetActive(true);
        characater=Instantiate(_data.character);
        characater.gameObject.SetActive(true);
        characater.transform.parent = GameManager.mergeManager.root.transform;
        // Making this object a child of the soldier keeps its collider on the soldier as the
        // soldier moves.
        transform.parent = characater.transform;
        transform.localPosition = Vector3.zero;
        characater.transform.position = _Place;
        characater.isEnemy = _isenemy;
        sortingGroup = characater.GetComponent<UnityEngine.Rendering.SortingGroup>();
        characater.hp = _data.hp;
        characater.gun.damage = _data.damage;
        // The target point lies one unit ahead: to the left for enemies and to the right for
        // friends.
        characater.Born(_isenemy, true, _Place, _Place+(_isenemy ? Vector2.left : Vector2.right));
        characater.ResetHp();
        characater.gun.fireRate = 1;
        if (characater.gun.range == 1)
        {
            characater.gun.range = 1.3f;
        }
        isEnemy = _isenemy;
        if (!isEnemy)
        {
            GameManager.mergeManager.AddClickable(this);
            // The Showe_ key for each soldier type defaults to 0, so the new-soldier panel appears
            // once per type and is then marked as seen.
            if (Data.instance.GetInt("Showe_" + ((int)characater.Name).ToString(),0) == 0)
            {
                GameManager.mergeManager.soldierNewShower.Show(characater);
                Data.instance.SetInt("Showe_" + ((int)characater.Name).ToString(),1);
            }
        }

        enabled = true;
        box.enabled = true;
        selectObj.SetActive(false);
    }
    public bool GetState()
    {
        return gameObject.activeSelf;
    }

    public void SetSelect(ItemMerge _item)
    {
        if (isEnemy)
        {
            return;
        }

        if (_item == null)
        {
            selectObj.SetActive(false);
            return;
        }
        // Highlights this piece when its damage equals the dragged piece's damage; the merge
        // itself compares soldier names instead.
        if (_item.characater.gun.damage== characater.gun.damage)
        {
            selectObj.SetActive(true);
        }
        else
        {
            selectObj.SetActive(false);
        }
    }
    public void ClearSelect()
    {
        selectObj.SetActive(false);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        if (!isEnemy)
        {
            GameManager.mergeManager.RemoveClickable(this);
        }
        // Reparent to the root first, because this object is a child of the soldier and destroying
        // the soldier would destroy it too, leaving nothing for the pool to reuse.
        transform.parent = GameManager.mergeManager.root.transform;
        if (characater != null)
        {
            if (isEnemy)
            {
                GameManager.mergeManager.enemy.Remove(characater);

            }
            else {
                GameManager.mergeManager.friend.Remove(characater);
            }
            Destroy(characater.gameObject);
            characater = null;
        }
    }
    public bool LevelUp()
    {

        Dalsaza.SpecialData.Language.Soldiers now= characater.Name;
        // Next-level data is looked up by soldier name; a null result leaves the piece unchanged
        // and returns false.
        MergeSoldierData nextLevel= GameManager.mergeManager.NextLevel(now);
        GameManager.mergeManager.Merged = true;
        GameManager.mergeManager.toutorial_obj.SetActive(false);
        if (nextLevel!=null)
        {
            // Hide followed by Born rebuilds this same piece in place as the next-level soldier at
            // its current position.
            Hide();
            Born(transform.position,GameManager.mergeManager.NextLevel(now),false);
            MergeManager.isSave = true;
            GameManager.effect.Show(Dalsaza.SpecialData.Particle.Soldier_death, transform.position);
            return true;
        }
        return false;
    }
    public bool ClickableChekClick(Vector2 _pos)
    {
        // Inactive pooled pieces never catch clicks.
        if (!gameObject.activeSelf)
        {
            return false;
        }
        return box.OverlapPoint(_pos);
    }

    public void ClickableOnMouseDown(Vector2 _pos)
    {
        // Only one piece can be held at a time, and it is kept in the static
        // MergeManager.selected.
        if (MergeManager.selected == null)
        {
            MergeManager.selected = this;
            Select=true;
            GameManager.mergeManager.ShowSelect(this);
        }
    }

    public void ClickableOnMouseUp(Vector2 _pos)
    {
        // Released on itself: the drag ends and the layout is saved.
        if (MergeManager.selected == this)
        {
            Select = false;
            GameManager.mergeManager.Save();
        }
        else
        {
            // Dropped onto another piece with the same soldier name: the held piece levels up, and
            // this target is hidden when that succeeds.
            if(MergeManager.selected != null && MergeManager.selected.characater.Name == characater.Name)
            {
                if(MergeManager.selected.LevelUp())
                {
                    Hide();
                }
                Select = false;
                MergeManager.selected = null;
            }
        }
        Select = false;
    }

    public void ClickableOnMouse(Vector2 _pos)
    {
    }

    private void Awake()
    {
        // Replaces any inspector value with the collider on this object.
        box = GetComponent<CircleCollider2D>();
    }
}
