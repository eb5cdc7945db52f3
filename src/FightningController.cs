using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Places the melee enemies around their targets and gates their attacks.
/// </summary>
public class FightningController : MonoBehaviour
{
    public static FightningController Instance;

    public float EnemyPointRadius = 1.2f;

    private readonly List<GTAThirdPersonCharacter> _enemies = new List<GTAThirdPersonCharacter>();

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The registered enemy nearest to its own AttackTarget.
    /// </summary>
    public GTAThirdPersonCharacter CurrentEnemy =>
        _enemies.OrderBy(enemy => Vector3.Distance(enemy.transform.position, AttackTargetOf(enemy).position)).First();

    /// <summary>
    /// Registers the enemy and gives it a point of its own on a circle around its AttackTarget.
    /// </summary>
    public Vector3 GetEnemyPoint(GTAThirdPersonCharacter enemy)
    {
        if (!_enemies.Contains(enemy))
        {
            _enemies.Add(enemy);
        }
        float angle = 2f * MathF.PI * _enemies.IndexOf(enemy) / _enemies.Count;
        return AttackTargetOf(enemy).position + new Vector3(MathF.Sin(angle), 0f, MathF.Cos(angle)) * EnemyPointRadius;
    }

    /// <summary>
    /// Forgets an enemy that has left the fight or been destroyed.
    /// </summary>
    public void RemoveEnemy(GTAThirdPersonCharacter enemy)
    {
        _enemies.Remove(enemy);
    }

    /// <summary>
    /// The enemies winding up or striking.
    /// </summary>
    public int CountAttackingEnemies()
    {
        return _enemies.Count(enemy => enemy.GetComponent<AICharacter>().PreperingMeleeAttackNow || enemy.melleAttackInProgress);
    }

    private static Transform AttackTargetOf(GTAThirdPersonCharacter enemy) => enemy.GetComponent<AICharacter>().AttackTarget;
}
