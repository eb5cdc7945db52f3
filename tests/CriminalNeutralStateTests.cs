/*
 * Puts criminals in CriminalNeutral and checks whom they go after: a player once it comes close,
 * an empty car to drive, and a standard NPC on foot or in a car depending on pistol bullets.
 */
using UnityEngine;
using Xunit;

public class CriminalNeutralStateTests : SceneTest
{
    /// <summary>
    /// Adds the Inventory that the weapon test fills, and sets the state before any step runs.
    /// </summary>
    private static AICharacter Criminal(float x, float z)
    {
        AICharacter criminal = Character("Criminal", x, z, CharacterFraction.Criminal);
        criminal.gameObject.AddComponent<Inventory>();
        criminal.ChangeState(AICharacterState.CriminalNeutral);
        return criminal;
    }

    [Fact]
    public void AttacksAPlayerWhoComesWithin30UnitsWithinASecond()
    {
        AICharacter criminal = Criminal(50f, 88f);
        // Criminal and player start 76 units apart in z, beyond 30, so two seconds must leave the
        // criminal neutral.
        AICharacter player = Character("Player", 50f, 12f, CharacterFraction.Player);
        player.gameObject.tag = "Player";
        Run(2f);
        Assert.Equal(AICharacterState.CriminalNeutral, criminal.CurrentState);

        // Placing the player 20 units off in z brings it within range.
        player.transform.position = criminal.transform.position + new Vector3(0f, 0f, -20f);
        Run(1f);
        Assert.Equal(AICharacterState.Fight, criminal.CurrentState);
        Assert.Same(player.transform, criminal.AttackTarget);
    }

    [Fact]
    public void HeadsForAnEmptyCarAndSitsInIt()
    {
        Transform car = SceneBuilder.AddCar("Car", new Vector3(60f, 0f, 80f));
        AICharacter criminal = Criminal(50f, 88f);
        Run(60f);

        Assert.Same(criminal.TPC, car.GetComponentInChildren<CarSeatsSystem>().HumanDriver);
        Assert.Same(car.GetComponentInChildren<CarSeatsSystem>(), criminal.TPC.SitInCarController.CurrentCar);
    }

    [Theory]
    [InlineData(0, "OnFoot")]
    [InlineData(5, "InCar")]
    public void AttacksTheNearestStandardNPCInCarsOnlyWithARangedWeaponWithBullets(int pistolBullets, string expectedTarget)
    {
        AICharacter criminal = Criminal(50f, 12f);
        criminal.GetComponent<Inventory>().Bullets[Weapon.WeaponID.pistol] = pistolBullets;
        // OtherCriminal, 1 unit away, shares the fraction; OnFoot is 10 units away and InCar 7, so
        // the nearer car passenger must win only when the pistol has bullets.
        Character("OtherCriminal", 51f, 12f, CharacterFraction.Criminal);
        Character("OnFoot", 60f, 12f);
        Character("InCar", 50f, 5f).TPC.SitInCar(SceneBuilder.AddCar("Car", new Vector3(50f, 0f, 5f)));
        Run(10.1f);

        Assert.Equal(AICharacterState.Fight, criminal.CurrentState);
        Assert.Equal(expectedTarget, criminal.AttackTarget.name);
    }
}
