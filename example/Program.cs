/*
 * Seeds the random draws, lays out the streets and managers, and then places a tagged player, a
 * sidewalk walker, two criminals with inventories, an empty car, an idle character, three
 * followers of the player and a driver already seated in a car. The loop then runs 3000 physics
 * steps, lifts the spawn block at step 1500 and logs every AICharacter each 50 steps.
 */
using UnityEngine;

/// <summary>
/// Does the engine's part: builds one scene in code and runs about a minute of physics steps,
/// printing once a second each character's name, state and position.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // A fixed seed makes the Random.Range draws, such as the road targets, repeat on each run.
        Random.InitState(7);
        SceneBuilder.AddStreets();
        // The managers come first because CharLife.TakeDamage reports each hit through
        // NPCEventMaster.Instance, which Awake sets.
        SceneBuilder.AddManagers();
        AICharacter player = SceneBuilder.AddCharacter("Player", new Vector3(50f, 0f, 12f), CharacterFraction.Player);
        // The tag lets GameObject.FindWithTag("Player") find this character.
        player.gameObject.tag = "Player";

        GameObject noSpawnArea = new GameObject("NoSpawnArea");
        noSpawnArea.AddComponent<Renderer>();
        AreaBlockedForSpawn blockedForSpawn = noSpawnArea.AddComponent<AreaBlockedForSpawn>();

        SceneBuilder.AddCharacter("Walker", new Vector3(12f, 0f, 50f), CharacterFraction.StandartNPC).ChangeState(AICharacterState.WalkingOnSideWalk);
        foreach (Vector3 position in new[] { new Vector3(30f, 0f, 12f), new Vector3(50f, 0f, 88f) })
        {
            AICharacter criminal = SceneBuilder.AddCharacter("Criminal", position, CharacterFraction.Criminal);
            criminal.gameObject.AddComponent<Inventory>();
            criminal.ChangeState(AICharacterState.CriminalNeutral);
        }
        SceneBuilder.AddCar("EmptyCar", new Vector3(60f, 0f, 80f));
        SceneBuilder.AddCharacter("Idle", new Vector3(45f, 0f, 88f), CharacterFraction.StandartNPC).ChangeState(AICharacterState.Idle);
        AddFollower("Follower", new Vector3(60f, 0f, 12f), AICharacterState.Follow, player);
        AddFollower("Runner", new Vector3(70f, 0f, 12f), AICharacterState.FollowRun, player);
        AddFollower("AlwaysRunner", new Vector3(80f, 0f, 12f), AICharacterState.FollowRunning, player);

        AICharacter driver = SceneBuilder.AddCharacter("Driver", new Vector3(5f, 0f, 50f), CharacterFraction.StandartNPC);
        // The seat is taken before ChangeState, so the driving behaviour is built for a character
        // already parented to the driver seat, where Move does nothing.
        driver.TPC.SitInCar(SceneBuilder.AddCar("Car", new Vector3(5f, 0f, 50f)));
        driver.ChangeState(AICharacterState.DrivingByRoads);

        for (int step = 1; step <= 3000; step++)
        {
            Physics.Simulate(Time.fixedDeltaTime);
            if (step == 1500)
            {
                blockedForSpawn.enabled = false;
            }
            // 3000 / 50 gives 60 reports over the run.
            if (step % 50 == 0)
            {
                foreach (AICharacter character in Object.FindObjectsOfType<AICharacter>())
                {
                    Debug.Log($"{Time.time,4:F0}s {character.name,-12} {character.CurrentState,-17} {character.transform.position}");
                }
            }
        }
    }

    private static void AddFollower(string name, Vector3 position, AICharacterState state, AICharacter target)
    {
        AICharacter follower = SceneBuilder.AddCharacter(name, position, CharacterFraction.StandartNPC);
        // This is set before ChangeState, which builds the new behaviour from the character as it
        // stands then.
        follower.FollowTarget = target.transform;
        follower.ChangeState(state);
    }
}
