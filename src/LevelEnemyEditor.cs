/*
 * Rolls an enemy lineup for the merge mode. LoadDataEnemy clears child objects and draws a cup
 * score near mergeValue's current value. It turns that score into a soldier count, then assigns
 * each soldier to one of three columns using the manager's category chances. Each Sol merges equal
 * levels as they arrive.
 */
using UnityEngine;
using System.Collections.Generic;
using Dalsaza.system.Currency;

public class LevelEnemyEditor : MonoBehaviour
{
    public CurrencyManager.CurrencyNeeded priceChangeEnemy;
    public CurrencyManager.CurrencyNeeded mergeValue;
    public Vector2Int teloranceCup = new Vector2Int(-100, 100);
    public Sol sol_01;
    public Sol sol_02;
    public Sol sol_03;
    public MergeSoldierData[] datas;
    public int cup;
    public int count;
    [SerializeField]
    public int _indexEditorEnemy;
    public MergeManager manager;
    [System.Serializable]
    public class Sol
    {
        public List<int> soldiers= new List<int>();
        /// <summary>
        /// Adding a level that is already present removes it and adds the next level, like a binary
        /// carry: adding 1 to [2,1] removes 1, adds 2, removes 2 and adds 3, giving [3].
        /// </summary>
        public void Add(int _number)
        {
            bool find = false;
            for (int i = 0; i < soldiers.Count && !find; i++)
            {
                if (soldiers[i] == _number)
                {
                    soldiers.RemoveAt(i);
                    find = true;
                    Add(_number + 1);
                }
            }
            if (!find)
            {
                soldiers.Add(_number);
            }
        }
    }

    private void Awake()
    {
    }
    public void LoadDataEnemy()
    {
        DeleteGame();
        // The upper bound is infinite, so this only enforces a random floor of 20 to 99: a value
        // of 500 with an offset of -30 gives cup 470.
        cup = (int)Mathf.Clamp(mergeValue.nowValue.ToInt()+ UnityEngine.Random.Range(teloranceCup.x, teloranceCup.y), UnityEngine.Random.Range(20, 100), float.PositiveInfinity);
        // Integer division with a minimum of 1: cup 470 with count 100 gives 4 soldiers.
        count = (int)Mathf.Clamp(cup / mergeValue.count.ToInt(),1, float.PositiveInfinity);

        print("Cup="+cup.ToString()+" Count="+count.ToString());
        sol_01 = new Sol();
        sol_02 = new Sol();
        sol_03 = new Sol();
        for (int i = 0; i < count; i++)
        {

            int index = -1;
            int random = UnityEngine.Random.Range(0,100);
            // Roulette pick: with chances 50, 30 and 20 and a random 65, index 0 leaves 15 and
            // index 1 leaves -15, so column 1 is chosen.
            while (random >= 0)
            {
                index++;
                random -= manager.category[index].Chance;
            }
            index = Mathf.Clamp(index, 0, manager.category.Length);
            print(index.ToString() + "___"+ random.ToString()+" / "+100.ToString());
                switch (index)
            {
                case 0:
                    sol_01.Add(1);
                    break;
                case 1:
                    sol_02.Add(1);
                    break;
                case 2:
                    sol_03.Add(1);
                    break;
            }
        }
        // Recounted because carries in Sol.Add merge entries.
        count = sol_01.soldiers.Count + sol_02.soldiers.Count + sol_03.soldiers.Count;
    }
    public void DeleteGame()
    {
        // childCount is read once and child 0 is destroyed on each pass, which works because
        // DestroyImmediate removes it at once.
        for (int i = 0, b = transform.childCount; i < b; i++)
        {
            DestroyImmediate(transform.GetChild(0).gameObject);
        }
        print("Delete");
    }


    public MergeSoldierData GetData(Dalsaza.SpecialData.Language.Soldiers _type)
    {
        for(int i = 0, b = datas.Length; i < b; i++)
        {
            if (datas[i].character.Name == _type)
            {
                return datas[i];
            }
        } 
        return null;
    }

}
