/*
 * Turns a fixed list of Animator parameter and state names into integer ids once, with
 * Animator.StringToHash, and hands them out through static properties so callers pass ints to the
 * Animator instead of strings. The first AnimatorHash component to run Awake fills every static
 * field, and any later instance returns at once. Because the hash of a given string never changes,
 * the values are the same whichever instance ran. Until that first Awake, each property returns 0,
 * so an AnimatorHash must be awake in the scene before other code reads these ids. The integer
 * constants near the end are values to write into two of these parameters, not hashes.
 */
using UnityEngine;

/// <summary>
/// Caches string hashes, so we don't have to call implicit 
/// hash lookup on every animator call.
/// </summary>
public class AnimatorHash : MonoBehaviour {

    /// <summary>
    /// This flag is static and never reset, so it holds for the whole run across scene loads: the
    /// hashes are computed once, and AnimatorHash components in later scenes skip the work in
    /// Awake.
    /// </summary>
    private static bool hasInitialized = false;
    
    /// <summary>
    /// Each private int below holds the hash of the string equal to its field name with a leading
    /// capital, as assigned in Awake. The ids fit any Animator method with an int id overload, such
    /// as SetFloat, SetInteger, SetBool, SetTrigger or Play.
    /// </summary>
    private static int moveSpeed;
    private static int normalizedMoveSpeed;
    private static int lookDirection;

    /// <summary>
    /// shurikenState pairs with the ShurikenState constants below: the hash picks the parameter,
    /// and the constant is the value written to it.
    /// </summary>
    private static int shurikenState;
    private static int pacifyState;

    private static int pacifyHead;
    private static int shurikenHead;

    /// <summary>
    /// vatState pairs with the VatState constants below in the same way as shurikenState.
    /// </summary>
    private static int vatState;

    private static int vatBreakMinion;

    private static int windupShuriken;
    private static int throwShuriken;
    private static int windup;
    private static int shuriken;

    /// <summary>
    /// colorState is the only field with a public setter (see ColorState), so any caller can
    /// replace the cached id for every other reader.
    /// </summary>
    private static int colorState;

    private static int selected;
    private static int die;
    private static int fire;
    private static int searching;
    private static int complete;
    /// <summary>
    /// Inside this class the name enabled refers to this static hash and hides the component's
    /// inherited enabled flag, so code here that means the flag has to go through base.enabled.
    /// </summary>
    private static int enabled;

    /// <summary>
    /// StringToHash is case-sensitive, so the capital M in "DeMaterialize" is part of the name the
    /// controller has to use.
    /// </summary>
    private static int materialize;
    private static int deMaterialize;

    private static int turnAround;
    private static int spawnCheckpoint;
    private static int dropGoalTube;

    private static int jump;

    private static int turnLeft;
    private static int turnRight;
    private static int turnSpeed;

    private static int shoot;
    private static int shootLaser;

    private static int walk;
    private static int walkGuard;

    /// <summary>
    /// braking and brake are separate hashes of "Braking" and "Brake"; brake backs both the Brake
    /// and BrakeSlow properties.
    /// </summary>
    private static int braking;
    private static int brake;
    private static int walkSpeed;

    private static int idle;

    private static int brakeSpeed;

    private static int forceRest;

    private static int turnAroundSpeed;

    private static int noiseMinion;

    private static int showing;
    private static int hiding;

    private static int open;

    private static int tutorialState;

    /// <summary>
    /// The whole string "EnabledLayer1" is hashed as one name; StringToHash does not split off the
    /// trailing number.
    /// </summary>
    private static int enabledLayer1;

    private static int makingNoise;
    private static int idleNoise;

    private static int useSplash;

    private static int useContinue;

    private static int flicker;

    private static int southHitGong;
    private static int northHitGong;

    private static int dance;
    private static int danceLaser;

    private static int noticeLaser;
    private static int spotLaser;

    private static int dragDistance;

    /// <summary>
    /// state hashes the bare name "State", which is a different id from shurikenState, vatState,
    /// colorState, fallState and the other names ending in State.
    /// </summary>
    private static int state;

    private static int moveType;

    private static int sneakSpeed;
    private static int sneakBodyMinion;
    private static int runBodyMinion;

    private static int wide;

    private static int fallState;
    private static int darkFallMinion;

    private static int talk;
    private static int flyHead;
    private static int flyBody;

    /// <summary>
    /// These four strings are the default trigger names of a Unity UI Selectable's animation
    /// transition.
    /// </summary>
    private static int normal;
    private static int pressed;
    private static int highlighted;
    private static int disabled;

    private static int selectLanguage;
    private static int languageOkay;

    private static int isCocooning;

    private static int hasTarget;

    private static int bounce;

    private static int electricity;

    private static int forceContinue;
    
    private static int forcePlay;

    private static int firstTime;

    private static int offCocoon;

    private static int scan;

    private static int onCocoon;

    private static int target;

    private static int timeToShootNormalized;

    /// <summary>
    /// Each read-only property just returns its field. Code that reads one from another component's
    /// Awake can get 0 if that Awake runs before the first AnimatorHash Awake.
    /// </summary>
    public static int FirstTime {
        get { return firstTime; }
    }
    public static int ForcePlay {
        get { return forcePlay; }
    }
    public static int ForceContinue{
        get { return forceContinue; }
    }
    public static int Electricity {
        get { return electricity; }
    }
    public static int Bounce {
        get { return bounce; }
    }
    public static int HasTarget {
        get { return hasTarget; }
    }
    public static int IsCocooning {
        get { return isCocooning; }
    }
    public static int LanguageOkay {
        get { return languageOkay; }
    }
    public static int SelectLanguage {
        get { return selectLanguage; }
    }
    public static int UseContinue {
        get { return useContinue; }
    }
    public static int Normal {
        get { return normal; }
    }
    public static int Pressed {
        get { return pressed; }
    }
    public static int Highlighted {
        get { return highlighted; }
    }
    public static int Disabled {
        get { return disabled; }
    }
    public static int FlyBody {
        get { return flyBody; }
    }
    public static int FlyHead {
        get { return flyHead; }
    }
    public static int Talk {
        get { return talk; }
    }
    public static int ShurikenHead {
        get { return shurikenHead; }
    }
    public static int PacifyHead {
        get { return pacifyHead; }
    }
    public static int DarkFallMinion {
        get { return darkFallMinion; }
    }
    public static int FallState {
        get { return fallState; }
    }
    public static int Wide {
        get { return wide; }
    }
    public static int SneakBodyMinion {
        get { return sneakBodyMinion; }
    }
    public static int RunBodyMinion {
        get { return runBodyMinion; }
    }
    public static int SpotLaser {
        get { return spotLaser; }
    }
    public static int NoticeLaser {
        get { return noticeLaser; }
    }
    public static int VatBreakMinion {
        get { return vatBreakMinion; }
    }
    public static int SneakSpeed {
        get { return sneakSpeed; }
    }
    public static int MoveType {
        get { return moveType; }
    }
    public static int State {
        get { return state; }
    }
    public static int DragDistance {
        get { return dragDistance; }
    }
    public static int ShootLaser {
        get { return shootLaser; }
    }
    public static int DanceLaser {
        get { return danceLaser; }
    }
    public static int Dance {
        get { return dance; }
    }
    public static int PacifyState {
        get { return pacifyState; }
    }
    public static int VatState {
        get { return vatState; }
    }
    public static int NorthHitGong {
        get { return northHitGong; }
    }
    public static int SouthHitGong {
        get { return southHitGong; }
    }
    public static int Flicker {
        get { return flicker; }
    }
    public static int UseSplash {
        get { return useSplash; }
    }
    public static int MakingNoise {
        get { return makingNoise; }
    }
    public static int IdleNoise {
        get { return idleNoise; }
    }
    public static int EnabledLayer1 {
        get { return enabledLayer1; }
    }
    public static int TutorialState {
        get { return tutorialState; }
    }
    public static int WalkGuard {
        get { return walkGuard; }
    }
    public static int Open {
        get { return open; }
    }
    public static int TimeToShootNormalized {
        get { return timeToShootNormalized; }
    }
    public static int Target {
        get { return target; }
    }
    public static int OnCocoon {
        get { return onCocoon; }
    }
    public static int OffCocoon {
        get { return offCocoon; }
    }
    public static int Scan {
        get { return scan; }
    }
    public static int MoveSpeed {
        get { return moveSpeed; }
    }
    public static int NormalizedMoveSpeed {
        get { return normalizedMoveSpeed; }
    }
    public static int LookDirection {
        get { return lookDirection; }
    }
    public static int ShurikenState {
        get { return shurikenState; }
    }
    public static int WindupShuriken {
        get { return windupShuriken; }
    }
    public static int ThrowShuriken {
        get { return throwShuriken; }
    }
    public static int Windup {
        get { return windup; }
    }
    public static int Shuriken {
        get { return shuriken; }
    }
    /// <summary>
    /// ColorState is the only property with a setter. A value set before the first Awake is
    /// overwritten there, while one set afterwards lasts for the rest of the run, because later
    /// Awake calls return early.
    /// </summary>
    public static int ColorState {
        get { return colorState; }
        set { colorState = value; }
    }
    public static int Selected {
        get { return selected; }
    }
    public static int Die {
        get { return die; }
    }
    public static int Fire {
        get { return fire; }
    }
    public static int Searching {
        get { return searching; }
    }
    public static int Complete {
        get { return complete; }
    }
    public static int Enabled {
        get { return enabled; }
    }
    public static int Materialize {
        get { return materialize; }
    }
    public static int DeMaterialize {
        get { return deMaterialize; }
    }
    public static int TurnAround {
        get { return turnAround; }
    }
    public static int SpawnCheckpoint {
        get { return spawnCheckpoint; }
    }
    public static int DropGoalTube {
        get { return dropGoalTube; }
    }
    public static int Jump {
        get { return jump; }
    }
    public static int TurnLeft {
        get { return turnLeft; }
    }
    public static int TurnRight {
        get { return turnRight; }
    }
    public static int TurnSpeed {
        get { return turnSpeed; }
    }
    public static int Shoot {
        get { return shoot; }
    }
    public static int Walk {
        get { return walk; }
    }
    public static int Braking {
        get { return braking; }
    }
    public static int WalkSpeed {
        get { return walkSpeed; }
    }
    public static int Idle {
        get { return idle; }
    }
    /// <summary>
    /// Returns brake, the same value as Brake, so both properties address the "Brake" parameter.
    /// </summary>
    public static int BrakeSlow {
        get { return brake; }
    }
    public static int Brake {
        get { return brake; }
    }
    public static int ForceRest {
        get { return forceRest; }
    }
    public static int BrakeSpeed {
        get { return brakeSpeed; }
    }
    public static int TurnAroundSpeed {
        get { return turnAroundSpeed; }
    }
    public static int NoiseMinion {
        get { return noiseMinion; }
    }
    public static int Showing {
        get { return showing; }
    }
    public static int Hiding {
        get { return hiding; }
    }

    /// <summary>
    /// Values of the ShurikenState integer. Deactivated is the resting 0; Deactivated and
    /// Cancelled lie below Default, so a new charge is accepted only from them, and Firing lies
    /// above it.
    /// </summary>
    public const int ShurikenStateCancelled = -1;
    public const int ShurikenStateDeactivated = 0;
    public const int ShurikenStateDefault = 1;
    public const int ShurikenStateFiring = 2;

    /// <summary>
    /// Values of the VatState integer, in the order of a spawn: waiting in the vat, climbing out,
    /// climbed out. Cancelled ends a spawn that found no checkpoint.
    /// </summary>
    public const int VatStateDefault = 0;
    public const int VatStateGetOut = 1;
    public const int VatStateAnimationComplete = 2;
    public const int VatStateCancelled = 3;

    /// <summary>
    /// Runs once per AnimatorHash component, but the static flag lets only the first call in the
    /// run do the hashing. Each literal below has to match the controller's name exactly, character
    /// for character; a misspelled one gives an id that no parameter or state has.
    /// </summary>
    private void Awake() {
        if (hasInitialized) {
            return;
        }

        hasInitialized = true;

        //move
        moveSpeed = Animator.StringToHash("MoveSpeed");
        normalizedMoveSpeed = Animator.StringToHash("NormalizedMoveSpeed");
        lookDirection = Animator.StringToHash("LookDirection");

        //shuriken
        shurikenState = Animator.StringToHash("ShurikenState");
        windupShuriken = Animator.StringToHash("WindupShuriken");
        throwShuriken = Animator.StringToHash("ThrowShuriken");
        windup = Animator.StringToHash("Windup");
        shuriken = Animator.StringToHash("Shuriken");

        //color
        colorState = Animator.StringToHash("ColorState");

        //generic
        selected = Animator.StringToHash("Selected");
        die = Animator.StringToHash("Die");
        fire = Animator.StringToHash("Fire");
        searching = Animator.StringToHash("Searching");
        complete = Animator.StringToHash("Complete");
        enabled = Animator.StringToHash("Enabled");

        //materialize
        materialize = Animator.StringToHash("Materialize");
        deMaterialize = Animator.StringToHash("DeMaterialize");

        //generic connectors
        turnAround = Animator.StringToHash("TurnAround");
        spawnCheckpoint = Animator.StringToHash("SpawnCheckpoint");
        dropGoalTube = Animator.StringToHash("DropGoalTube");

        //jump
        jump = Animator.StringToHash("Jump");

        //turn
        turnLeft = Animator.StringToHash("TurnLeft");
        turnRight = Animator.StringToHash("TurnRight");
        turnSpeed = Animator.StringToHash("TurnSpeed");

        //attack
        shoot = Animator.StringToHash("Shoot");
        shootLaser = Animator.StringToHash("ShootLaser");

        //walk
        walk = Animator.StringToHash("Walk");
        braking = Animator.StringToHash("Braking");
        brake = Animator.StringToHash("Brake");
        walkSpeed = Animator.StringToHash("WalkSpeed");
        idle = Animator.StringToHash("Idle");
        brake = Animator.StringToHash("Brake");
        brakeSpeed = Animator.StringToHash("BrakeSpeed");
        turnAroundSpeed = Animator.StringToHash("TurnAroundSpeed");

        //guards
        noiseMinion = Animator.StringToHash("NoiseMinion");
        scan = Animator.StringToHash("Scan");
        showing = Animator.StringToHash("Showing");
        hiding = Animator.StringToHash("Hiding");
        offCocoon = Animator.StringToHash("OffCocoon");
        onCocoon = Animator.StringToHash("OnCocoon");

        open = Animator.StringToHash("Open");

        forceRest = Animator.StringToHash("ForceRest");

        walkGuard = Animator.StringToHash("WalkGuard");

        target = Animator.StringToHash("Target");

        timeToShootNormalized = Animator.StringToHash("TimeToShootNormalized");

        tutorialState = Animator.StringToHash("TutorialState");

        enabledLayer1 = Animator.StringToHash("EnabledLayer1");

        idleNoise = Animator.StringToHash("IdleNoise");

        makingNoise = Animator.StringToHash("MakingNoise");

        useSplash = Animator.StringToHash("UseSplash");

        flicker = Animator.StringToHash("Flicker");

        northHitGong = Animator.StringToHash("NorthHitGong");
        southHitGong = Animator.StringToHash("SouthHitGong");

        pacifyState = Animator.StringToHash("PacifyState");

        vatState = Animator.StringToHash("VatState");

        dance = Animator.StringToHash("Dance");
        danceLaser = Animator.StringToHash("DanceLaser");

        dragDistance = Animator.StringToHash("DragDistance");

        state = Animator.StringToHash("State");

        moveType = Animator.StringToHash("MoveType");

        sneakSpeed = Animator.StringToHash("SneakSpeed");

        vatBreakMinion = Animator.StringToHash("VatBreakMinion");

        noticeLaser = Animator.StringToHash("NoticeLaser");
        spotLaser = Animator.StringToHash("SpotLaser");

        runBodyMinion = Animator.StringToHash("RunBodyMinion");
        sneakBodyMinion = Animator.StringToHash("SneakBodyMinion");

        wide = Animator.StringToHash("Wide");

        fallState = Animator.StringToHash("FallState");
        darkFallMinion = Animator.StringToHash("DarkFallMinion");

        pacifyHead = Animator.StringToHash("PacifyHead");
        shurikenHead = Animator.StringToHash("ShurikenHead");
        talk = Animator.StringToHash("Talk");
        flyHead = Animator.StringToHash("FlyHead");
        flyBody = Animator.StringToHash("FlyBody");

        //button selection
        normal = Animator.StringToHash("Normal");
        highlighted = Animator.StringToHash("Highlighted");
        pressed = Animator.StringToHash("Pressed");
        disabled = Animator.StringToHash("Disabled");

        useContinue = Animator.StringToHash("UseContinue");


        selectLanguage = Animator.StringToHash("SelectLanguage");
        languageOkay = Animator.StringToHash("LanguageOkay");

        isCocooning = Animator.StringToHash("IsCocooning");
        hasTarget = Animator.StringToHash("HasTarget");

        bounce = Animator.StringToHash("Bounce");

        electricity = Animator.StringToHash("Electricity");

        forcePlay = Animator.StringToHash("ForcePlay");
        forceContinue = Animator.StringToHash("ForceContinue");

        firstTime = Animator.StringToHash("FirstTime");
    }
}
