/*
 * Container unit with a serializable string-keyed dictionary of AnimeGroupSequence entries and an
 * Animator. On Awake it builds its turn-effect list from TurnEffectListTra and the fight scene's
 * player turn-effect prefab.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using RotaryHeart.Lib.SerializableDictionary;

public class FightPlayerContainerUnit : FightContainerUnitParent
{
    [Serializable]
    public class AnimeGroupClass : SerializableDictionaryBase<string, AnimeGroupSequence> { }


    public AnimeGroupClass AnimeGroupDict;
    public Animator PlayerMainAnimeCtrl;

    private void Awake()
    {
        // This runs in Awake, so GlobalValues must already hold the fight manager and its scene
        // when this object activates.
        TurnEffectList = new FightContainerTurnEffectList<FightContainerTurnEffectUnitParent>(TurnEffectListTra, GlobalValues.GameValues.FightManager.FightScene.PlayerEffectTurnPrefabObj);
    }
}
