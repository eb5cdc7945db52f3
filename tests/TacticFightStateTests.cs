/*
 * Puts a criminal 5 units from a standard victim and checks the melee fight: a stunning super
 * attack, a wind-up broken by a hit, a stun that holds the attacker, how FightningController ranks
 * attackers, and that fighters who leave or are destroyed drop their damage handler.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TacticFightStateTests : SceneTest
{
    private readonly AICharacter _attacker;
    private readonly AICharacter _victim;

    public TacticFightStateTests()
    {
        _attacker = Character("Attacker", 50f, 12f, CharacterFraction.Criminal);
        _victim = Character("Victim", 55f, 12f);
    }

    private float VictimHealth => _victim.GetComponent<CharLife>().Health;

    /// <summary>
    /// Reads the private OnNPCDamaged field by reflection; its invocation list has one entry per
    /// subscribed handler.
    /// </summary>
    private static Delegate DamageHandlers => (Delegate)typeof(NPCEventMaster)
        .GetField("OnNPCDamaged", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(NPCEventMaster.Instance);

    [Fact]
    public void GoesToItsPointAndStrikesWithASuperAttackThatStuns()
    {
        _attacker.SuperAttackProbability = 1f;
        _attacker.Attack(_victim.transform);
        Run(5f);

        Assert.True(Vector3.Distance(_attacker.transform.position, FightningController.Instance.GetEnemyPoint(_attacker.TPC)) < 0.5f);
        Assert.True(VictimHealth < 100f);
        Assert.IsType<StunState>(_victim.TPC.TPCState);
    }

    [Fact]
    public void AHitInterruptsTheWindUp()
    {
        _attacker.Attack(_victim.transform);
        // Steps until the wind-up begins, so the hit below lands during it.
        while (!_attacker.PreperingMeleeAttackNow)
        {
            Run(0.02f);
        }

        // The flag must clear inside TakeDamage, before any step; another second must then leave
        // the victim at 100.
        _attacker.GetComponent<CharLife>().TakeDamage(1f, _victim.gameObject);
        Assert.False(_attacker.PreperingMeleeAttackNow);
        Run(1f);
        Assert.Equal(100f, VictimHealth);
    }

    [Fact]
    public void AStunHoldsTheAttackerUntilItEnds()
    {
        _attacker.Attack(_victim.transform);
        // The stun ends three seconds from now; 2.9 s is 145 steps, so the attacker must not have
        // moved yet.
        _attacker.TPC.TPCState = new StunState(Time.time + 3f);
        Run(2.9f);

        Assert.Equal(new Vector3(50f, 0f, 12f), _attacker.transform.position);
        Run(4f);
        Assert.True(VictimHealth < 100f);
    }

    [Fact]
    public void FightningControllerLetsTheNearestEnemyStrikeWhileNoOtherAttacks()
    {
        AICharacter other = Character("Other", 60f, 12f, CharacterFraction.Criminal);
        _attacker.AttackTarget = _victim.transform;
        other.AttackTarget = _victim.transform;
        FightningController controller = FightningController.Instance;

        Assert.NotEqual(controller.GetEnemyPoint(_attacker.TPC), controller.GetEnemyPoint(other.TPC));
        // The attacker is 5 units from the victim, the other 10, and neither is winding up or
        // striking yet, so the count starts at 0.
        Assert.Same(_attacker.TPC, controller.CurrentEnemy);
        Assert.Equal(0, controller.CountAttackingEnemies());
        other.PreperingMeleeAttackNow = true;
        Assert.Equal(1, controller.CountAttackingEnemies());
        _attacker.TPC.MeleeAttack(1f, _victim.transform);
        Assert.Equal(2, controller.CountAttackingEnemies());
    }

    [Fact]
    public void AFighterThatLeavesOrIsDestroyedStopsListeningAndHoldsNoOtherBack()
    {
        AICharacter other = Character("Other", 60f, 12f, CharacterFraction.Criminal);
        _attacker.Attack(_victim.transform);
        other.Attack(_victim.transform);
        while (!_attacker.PreperingMeleeAttackNow)
        {
            Run(0.02f);
        }

        _attacker.ChangeState(AICharacterState.WalkingOnSideWalk);
        // After the attacker leaves, only the other's handler remains, and the other must still
        // land hits.
        Assert.Single(DamageHandlers.GetInvocationList());
        float health = VictimHealth;
        Run(3f);
        Assert.True(VictimHealth < health);

        _attacker.Attack(_victim.transform);
        UnityEngine.Object.Destroy(other.gameObject);
        // Destroying the other leaves only the returning attacker's handler.
        Assert.Single(DamageHandlers.GetInvocationList());
        health = VictimHealth;
        Run(5f);
        Assert.True(VictimHealth < health);
    }
}
