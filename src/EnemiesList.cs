using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//classe permetant de choisir les enemies d'un combat a partir d'un encounter

[Serializable]
public class EnemiesList 
{

    //la liste des enemie possible
    public List<EnemyData> enemies;

    //l'enemie qui peu pop  (optionel)
    public EnemyData summonableEnemy;

    //le background de l'encounter
    public Sprite background;

}
