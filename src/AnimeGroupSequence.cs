/*
 * Serializable wrapper holding an ordered list of AnimeGroup records for the inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class AnimeGroupSequence
{
    public List<AnimeGroup> List;
   
}
