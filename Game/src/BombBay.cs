/*
 * Manages a plane's droppable bombs. A Loadout picks the hook model, missile type and counts, and
 * LoadBombs applies one, sending rockets to a RocketBay and torpedoes to a TorpedoBay. FillBombs
 * mounts dummy models on the slots. DropBomb spawns a missile from MissileManager with a cooldown
 * and removes one dummy per drop. Start fills the slots with the current values two frames after
 * creation.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Loadout  
{
    public int
        rockets;
        
    public GameObject
        hookObject; // model with warheads

    public eMissile 
        bombType = eMissile.bombMed;
    public int
        bombs = 5;
}

public class BombBay : MonoBehaviour 
{
	public static eMissile[] bType = new eMissile[] { eMissile.bombSmall, eMissile.bombMed, eMissile.bombBig, eMissile.bombHuge, eMissile.torpedo };

    public bool
        diveBomber = false;
    
    public Loadout[]
        loadout;
    
    public eMissile 
        bombType = eMissile.bombMed;
    public int 
        bombs = 5;
    public float 
        delay = 1.0f;
    public int 
        kg = 500;

    public Transform[]
        slots;
    private GameObject[]
        dummies;

    /// <summary>
    /// Stays -1 until LoadBombs accepts an id; Reload does nothing before that.
    /// </summary>
    private int 
        loadoutID = -1;
    private float 
        time = 0.0f;
    private PlaneBody 
        plane;
    private Hull 
        hull;

    /// <summary>
    /// Bomb count of the last applied loadout; it is 0 for torpedo loadouts, so NeedReload stays
    /// false for them.
    /// </summary>
    private int
        maxBombs;

    public IEnumerator Start () {
        yield return null;
        yield return null;

        FillBombs();
	}

    public void Reload()
    {
        LoadBombs(loadoutID);
    }

    public bool NeedReload() {
        return bombs == 0 && maxBombs > 0;
    }

    public bool HasMaxBombs()
    {
        return maxBombs > 0;
    }

    public void LoadBombs(int id) {
        if (id < 0 || id >= loadout.Length || loadout[id] == null)
            return;

        loadoutID = id;

        TorpedoBay tb = GetComponent<TorpedoBay>();
        RocketBay rb = GetComponent<RocketBay>();

        for (int i = 0; i < loadout.Length; i++) {
            if (loadout[i].hookObject != null)
                loadout[i].hookObject.SetActive(false);
        }

        if (loadout [id].hookObject != null)
            loadout [id].hookObject.SetActive (true);

        bombType = loadout[id].bombType;

        if (rb != null)
            rb.rockets = loadout[id].rockets;
        bombs = loadout[id].bombs;

        // In a mission before any mission has been finished, the bay is loaded empty.
        if (Mission.on && Player.finishedMissions < 1)
            bombs = 0;

        if (bombType == eMissile.torpedo) {
            if (tb != null) {
                tb.torpedos = bombs;
                tb.Fill();
            } else {
                Debug.LogError("Bomb loudout has torpedos but there is no torpedo bay on the plane");
            }
            // Torpedo counts live in the TorpedoBay, so this bay keeps none; any other loadout
            // empties the torpedo bay.
            bombs = 0;
        } else if (tb != null) {
            tb.torpedos = 0;
            tb.Fill();
        }

        maxBombs = bombs;

        FillBombs();
    }

    public void FillBombs()
    {
        if (dummies != null)
        {
            foreach (GameObject g in dummies)
                if (g != null)
                    Destroy (g);
            dummies = null;
        }
        
        if (slots == null || slots.Length == 0)
            return;
        
        GameObject dummyPrefab = MissileManager.GetDummy(bombType);
        if (dummyPrefab == null)
            return;
        
        dummies = new GameObject[slots.Length];
        
        int sid = 0;
        
        // With more than one bomb, slot 0 is left empty: 5 slots and 3 bombs fill slots 1–3, a
        // single bomb uses slot 0, and zero bombs fill nothing.
        if (bombs>1)
            sid = 1;
            
        for (int i=sid; i<slots.Length && i<bombs+sid; i++) {
            if (slots[i]!=null) {
                dummies[i] = Instantiate(dummyPrefab, slots[i].position, slots[i].rotation);
                dummies[i].transform.parent = slots[i];
                dummies[i].transform.localPosition = dummyPrefab.transform.localPosition;
            }
        }
    }

    public bool HasBombs()
    {
        return bombs > 0;
    }
	
    public bool DropBomb ()
    {
        return DropBomb(false);
    }

    public bool DropBomb(bool diveMode)
    {
        if (hull==null)
            hull = Hull.Get(transform);
        if (plane==null)
            plane = GetComponent<PlaneBody>();

        // Fails without a PlaneBody, with an empty bay, or before the delay since the last drop
        // has passed.
        if (plane==null || bombs<1 || time > Time.time)
            return false;

        Missile m = MissileManager.Get(bombType);

        // If MissileManager returns no missile, nothing is consumed and false is returned.
        if (m!=null) {
            time = Time.time + delay;
            bombs --;
            
            // Removes the first remaining dummy once the count falls below the slot count: with 5
            // slots and 3 bombs, the count drops to 2 and the dummy in slot 1 goes.
            if (dummies != null && bombs < dummies.Length)
            {
                foreach (GameObject g in dummies)
                    if (g != null)
                    {
                        Destroy(g);
                        break;
                    }
            }
            // The initial velocity is the plane's forward direction times its speed.
            m.SetupBomb(transform.position, transform.rotation, transform.forward * plane.speed, hull.party, gameObject, diveMode);
            
            SoundManager.Play(eSoundFX.bomb_spawn, m.gameObject);
            
            if (plane == PlaneSteering.GetPlane())
                Radio.Message(eRadio.bombDropped);

            return true;
        }

        return false;
    }
}
