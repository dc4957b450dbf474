/*
 * Checks the scene scripts one by one: keypad-locked and unlocked doors with their animators and
 * sound, the player-only door control, the flashlight, the patrolling guard, the lift and the
 * menu's message handlers. Tests act through Host commands such as enter, exit, key, move, frames
 * and send, then read component fields, PlayerLoop.log and PlayerLoop.draws. Door order in the log
 * matters: a locked door plays its sound before the two animators, while an unlocked one triggers
 * the animators first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneScriptTests : GameTest
{
    [Fact]
    public void LockedDoorTakesKeypadCodeAndUnlocksOnlyOnTheRightOne()
    {
        // "false 0000" becomes "true 4321", which locks the second door with the same code as A1.
        WriteData("gameData.txt", ReadData("gameData.txt").Replace("false 0000", "true 4321"));
        Host.Build();
        Run("click Play", "enter Trigger");
        DoorOpen door = Find<DoorOpen>("Trigger");
        Assert.Equal("A1", door.DoorID);
        Assert.Contains("Box (x:810, y:465, width:300, height:50): PLEASE ENTER PASSWORD. DOOR ID: A1", PlayerLoop.draws);
        // While the keypad prompt is open the crosshair is hidden.
        Assert.False(Crosshair().activeInHierarchy);

        // Backspace on empty input does nothing, and the wrong code 12 clears the input, leaves
        // the door locked and fires no animator.
        Run("key Backspace", "key Keypad1", "key Keypad2", "key Return");
        Assert.Equal("", door.input);
        Assert.True(door.Lock);
        Assert.DoesNotContain(PlayerLoop.log, l => l.Contains("Animator"));

        // Typing 4, 3, 9, then Backspace removing the 9, then 2 and 1 leaves "4321" in the input
        // box.
        Run("key Keypad4", "key Keypad3", "key Keypad9", "key Backspace", "key Keypad2", "key Keypad1");
        // The input box at 860,515 is 200 by 50, which centers it on a 1920 by 1080 screen: (1920
        // - 200) / 2 = 860 and (1080 - 50) / 2 = 515.
        Assert.Contains("Box (x:860, y:515, width:200, height:50): 4321", PlayerLoop.draws);
        Run("key Return");
        Assert.False(door.Lock);
        // Only the door whose trigger took the code unlocks; the second door, locked with the same
        // code, stays locked.
        Assert.True(GameObject.Find("GeneratedObjects").transform.FindChild("Door").Cast<Transform>().Last().FindChild("Trigger").GetComponent<DoorOpen>().Lock);
        Assert.Equal(new[] { "Trigger: AudioSource plays electric_door_opening_2 at volume 0.7", "DoorLeft: Animator trigger Open", "DoorRight: Animator trigger Open" }, PlayerLoop.log.TakeLast(3));

        Run("exit Trigger");
        // Leaving the trigger shows the crosshair again and closes both door halves.
        Assert.True(Crosshair().activeInHierarchy);
        Assert.Equal(new[] { "DoorLeft: Animator trigger Close", "DoorRight: Animator trigger Close" }, PlayerLoop.log.TakeLast(2));
    }

    [Fact]
    public void UnlockedDoorOpensOnEnterAndClosesOnExit()
    {
        GameObject own = new GameObject("OwnDoor");
        Animator animator = own.AddComponent<Animator>();
        // This DoorOpen has no animator assigned and sits on an object with an Animator, which it
        // must pick up by itself.
        DoorOpen fallback = own.AddComponent<DoorOpen>();
        DoorOpen assigned = new GameObject("AssignedDoor").AddComponent<DoorOpen>();
        assigned.animator = animator;
        // The player is moved beside the second, unlocked door, whose trigger reports B2.
        Run("click Play", "move -8 1 5", "enter Trigger");
        // Both the found and the assigned animator must be the same component, and no "No
        // animator" line may be logged.
        Assert.Same(animator, fallback.animator);
        Assert.Same(animator, assigned.animator);
        Assert.DoesNotContain(PlayerLoop.log, l => l.Contains("No animator"));
        Assert.Equal("B2", Find<DoorOpen>("Trigger").DoorID);
        Assert.Equal(new[] { "DoorLeft: Animator trigger Open", "DoorRight: Animator trigger Open", "Trigger: AudioSource plays electric_door_opening_2 at volume 0.7" }, PlayerLoop.log.TakeLast(3));

        Run("exit Trigger");
        Assert.Equal(new[] { "DoorLeft: Animator trigger Close", "DoorRight: Animator trigger Close" }, PlayerLoop.log.TakeLast(2));
    }

    [Fact]
    public void DoorWithoutPasswordFiresBothAnimators()
    {
        // The sliding door needs no Play: it opens both halves on enter and closes both on exit.
        Run("enter SlidingDoor", "exit SlidingDoor");
        Assert.Equal(new[] { "SlidingDoorLeft: Animator trigger Open", "SlidingDoorRight: Animator trigger Open", "SlidingDoorLeft: Animator trigger Close", "SlidingDoorRight: Animator trigger Close" }, PlayerLoop.log);
    }

    [Fact]
    public void DoorControlOpensOnlyForThePlayer()
    {
        GameObject crate = new GameObject("Crate");
        // A collider that is not the player's is sent straight to OnTriggerEnter and must log
        // nothing.
        GameObject.Find("ControlDoor").SendMessage("OnTriggerEnter", crate.AddComponent<BoxCollider>());
        Assert.Empty(PlayerLoop.log);

        Run("enter ControlDoor");
        Assert.Equal(new[] { "ControlDoor: Animation plays DoorOpen", "Playing anim" }, PlayerLoop.log);
    }

    [Fact]
    public void FlashlightShowsTogglesAndHidesItsLight()
    {
        Renderer model = Find<Renderer>("Flashlight");
        Light light = Find<Light>("FlashlightLight");
        // Mouse0 does nothing until Alpha1 has shown the flashlight.
        Run("key Mouse0");
        Assert.False(light.enabled);
        Assert.Empty(PlayerLoop.log);

        Run("key Alpha1", "key Mouse0");
        Assert.True(model.enabled);
        Assert.True(light.enabled);
        // The three Mouse0 presses switch the light on, off and on, each with its sound; Alpha1
        // then hides the model and the light with no sound.
        Run("key Mouse0", "key Mouse0", "key Alpha1");
        Assert.Equal(new[] { "Flashlight: AudioSource plays flashlight_on at volume 1", "Flashlight: AudioSource plays flashlight_off at volume 1", "Flashlight: AudioSource plays flashlight_on at volume 1" }, PlayerLoop.log);
        Assert.False(model.enabled);
        Assert.False(light.enabled);
    }

    [Fact]
    public void GuardPatrolsInALoopAndChasesThePlayerInItsTrigger()
    {
        follower guard = Find<follower>("Guard");
        var points = new System.Collections.Generic.List<int>();
        // Eighty single frames record each change of the guard's target index; the expected 1, 2,
        // 0, 1 shows the patrol wraps from index 2 back to 0.
        for (int i = 0; i < 80; i++)
        {
            Run("frames 1");
            if (points.Count == 0 || points.Last() != guard.currentPoint)
            {
                points.Add(guard.currentPoint);
            }
        }
        Assert.Equal(new[] { 1, 2, 0, 1 }, points.Take(4));

        Transform player = GameObject.Find("RigidBodyFPSController").transform;
        Run("enter Guard", "frames 1");
        Assert.True(guard.sledovanie);
        float distance = Vector3.Distance(guard.transform.position, player.position);
        Run("frames 4");
        // While chasing, the guard closes the distance by speed times frame time each frame: four
        // frames shorten it by 4 * speed * frameTime, compared to three decimals.
        Assert.Equal(distance - 4 * guard.speed * PlayerLoop.frameTime, Vector3.Distance(guard.transform.position, player.position), 3);

        Run("exit Guard");
        // The next patrol point is taken before the frame, so the check shows the guard heads back
        // to it after the player leaves.
        Vector3 next = guard.path[guard.currentPoint].position;
        distance = Vector3.Distance(guard.transform.position, next);
        Run("frames 1");
        Assert.False(guard.sledovanie);
        Assert.True(Vector3.Distance(guard.transform.position, next) < distance);
    }

    [Fact]
    public void LiftSetsThePlayersHeightWhileInside()
    {
        Transform player = GameObject.Find("RigidBodyFPSController").transform;
        // F6 sets the player's height to 6, F7 to 11 and F5 back to 1, keeping x and z.
        Run("move 30 1 2", "enter Lift", "key F6");
        Assert.Equal(new Vector3(30, 6, 2), player.position);
        Run("key F7");
        Assert.Equal(11, player.position.y);
        Run("key F5");
        Assert.Equal(new Vector3(30, 1, 2), player.position);
    }

    [Fact]
    public void MenuShowsAndHidesSceneButtonPanelsAndQuits()
    {
        Menu menu = GameObject.Find("start").GetComponent<Menu>();
        Run("send start QuitMenuShow", "send start OptionsMenuShow");
        Assert.True(menu.MainMenuQuit.activeSelf && menu.MainMenuOptions.activeSelf);
        Run("send start QuitMenuHide", "send start OptionsMenuHide");
        Assert.False(menu.MainMenuQuit.activeSelf || menu.MainMenuOptions.activeSelf);

        // oncl logs "click" and then a call to Application.Quit.
        Run("send start oncl");
        Assert.Equal(new[] { "click", "Application.Quit" }, PlayerLoop.log);
        // Cleared so that the check after Quit depends only on Quit.
        PlayerLoop.quitRequested = false;
        Run("send start Quit");
        Assert.True(PlayerLoop.quitRequested);
    }
}
