/*
 * Owns the board of number blocks: StartGame activates 63 pooled blocks and deals the numbers 1 to
 * 63 onto them in random order. The game modes call ShowHint, HideHint and ShowResult to highlight
 * blocks by the number they carry. Instance finds the scene object once and caches it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GenerateNumbers : MonoBehaviour
{
    private static GenerateNumbers _instance;

    public List<BlockNumber> POOL_Numbers;


    public List<int> L_Numbers;

    float timeShow1To9;
    public int currentHint = -1;

    public static GenerateNumbers Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<GenerateNumbers>();
            return _instance;
        }
    }

    public void StartGame()
    {
        L_Numbers = new List<int>();
        // POOL_Numbers needs at least 63 blocks, and RandomNumbers deals one number to every block
        // from the 63 values, so the pool should hold exactly 63.
        for (int i = 0; i < 63; i++)
        {
            L_Numbers.Add(i + 1);
            POOL_Numbers[i].gameObject.SetActive(true);
            POOL_Numbers[i].id = i;
            if (i == 62)
            {
                RandomNumbers();
            }
        }
    }

    public void RandomNumbers()
    {
        // Drawing without replacement gives each block a distinct number and leaves L_Numbers
        // empty.
        foreach (var Block in POOL_Numbers)
        {
            int randomN = UnityEngine.Random.Range(0, L_Numbers.Count);
            Block.SetNumber(L_Numbers[randomN]);
            L_Numbers.RemoveAt(randomN);
        }
    }

    public void ShowHint(int value)
    {
        for (int i = 0; i < POOL_Numbers.Count; i++)
        {
            
            if (POOL_Numbers[i].value == value && !POOL_Numbers[i].isHint)
            {
                
                // Since the numbers are distinct, at most one block matches; currentHint records
                // it so HideHint can undo it.
                currentHint = i;
                POOL_Numbers[i].ShowHint();
            }
               
        }
    }

    public void HideHint()
    {
        if (currentHint != -1)
        {
            POOL_Numbers[currentHint].isHint = false;
            POOL_Numbers[currentHint].ResetBlock();
            currentHint = -1;
        }
    }

    public void ShowResult(bool result, int value)
    {
        
        if (result)
        {
            for (int i = 0; i < POOL_Numbers.Count; i++)
            {
                if (POOL_Numbers[i].value == value)
                {
                    POOL_Numbers[i].ShowTrue();
                }
            }
        }
        else
        {
            for (int i = 0; i < POOL_Numbers.Count; i++)
            {
                if (POOL_Numbers[i].value == value)
                {
                    POOL_Numbers[i].ShowFail();
                }
            }
        }
    }
}
