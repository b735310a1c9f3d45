using System.Collections.Generic;
using UnityEngine;

//classe contenant les donneés de reward (sauvegarder entre les scenes)
[System.Serializable]
public class RewardData
{
    public List<CardData> cardReward;
    public List<ItemData> itemReward;
    public int nbReward;
    public bool canChooseNothing;
    /// <summary>
    /// Keeps the given lists themselves, so later edits to them show here.
    /// </summary>
    public RewardData(List<CardData> cr, List<ItemData> ir, int nbR, bool nothing){
        cardReward = cr;
        itemReward = ir;
        nbReward = nbR;
        canChooseNothing = nothing;
    }
}
