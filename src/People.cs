/*
 * Pooled person prop that carries an avatar identity and, when hit, reports it with the score,
 * plays yell and bone sounds, and leaves blood and bones or debris behind. SpawnAvatarChange
 * copies avatar settings from a SubSpawner, and the Receive methods fill avt as [group, number]
 * for CollectionManager. People can hold a CageController, which TryEncage uses for ALIENS and
 * which spawn and despawn both release.
 */
using UnityEngine;
using System;
using PathologicalGames;

public class People : ObjectsClass
{
	#region Attributes (15) 

	Transform transGo;

    public Color bloodColor;
    Color startBloodColor;

    public int myNumber;
    [HideInInspector] public MaterialProvider.AVATARGROUPS myType;
    public float chanceOfAppearance;

    public Transform innerDude;          //root of the rotate me, this is the transform that the material provider looks for
    public RandomAvatarViz randomAvaScript;
    private bool newColorSet = false;
    private CageController cageCont;


    private RandomAvatarViz myAvatarScript;

    [HideInInspector] public MaterialProvider.AVATARGROUPS myAvatarGroupMode;        //avata groups say which array we should be looking at
    public int[] avt = new int[2];      //so have to make a straight number array of the weird enums so swap back doesnt break
    public int avatarSubNumber = -2;
    private Vector3 myTempforce;
    private float forceFactor = 400f;
    private float rndFact = 5.1f;

    #endregion Attributes 

    #region Methods (18) 

    // Public Methods (10) 

    public override void PostAwake()
    {
        startBloodColor = bloodColor;
        // Transform.Find with a plain name searches direct children only, so each prefab needs a
        // child named dudeInner; RandomAvatarViz is read from it next.
        innerDude = transform.Find("dudeInner");            //root node for all rotatime here.
        if (innerDude == null)
        {
            Debug.LogError("INNDERDUD CANNOT BE NULL");

        }
        randomAvaScript = innerDude.gameObject.GetComponent<RandomAvatarViz>();      //root node for all rotatime here.
        yells = new string[] { "yell1", "yell2", "yell3", "yell4" };
        bones = new string[]{"bone1", "bone2", "bone3","bone4"};
    }
    public override void InitPooling()
    {
        base.InitPooling();
        // Must follow base.InitPooling, which creates subSpawner.
        subSpawner.RegisterPeople(this);    //for vitrual bank checking of color avatar groups
    }

    public void RegisterAvatarScript(RandomAvatarViz rndAva)
    {
        myAvatarScript = rndAva;
        myAvatarGroupMode = myAvatarScript.AvatarGroupMode;
        avatarSubNumber = myAvatarScript.avatarSubNumber;
    }

    public void RegisterCage(CageController cge)
    {
        cageCont = cge;
        cageCont.Decage();
    }


    public void RebelYell()
    {
        SoundPlay(yells, true);
    }

    public override void OnDespawned()
    {
        base.OnDespawned();

        if (cageCont != null)
            cageCont.Decage();

        cageCont = null;
        innerDude.BroadcastMessage("AvatarDespawn", SendMessageOptions.DontRequireReceiver);
    }

    public void SwapBack(GameObject newAva, int[] newAvaInt)
    {
        newAva.transform.parent = innerDude.transform;
        newAva.transform.localPosition = Vector3.zero;
        avt = new int[2];
        // avt now refers to the caller's array, so later writes by ReceiveNumber or ReceiveIntType
        // change that array too.
        avt = newAvaInt;



    }

    public void ReceiveNumber(int num)
    {
        //whose number am I?
        myNumber = num;
        avt[1] = myNumber;
    }

    public void ReceiveIntType(int typ)
    {
        // Enum.ToObject does not check the value, so an int outside the enum still gives a myType
        // that matches no named group.
        myType = (MaterialProvider.AVATARGROUPS)Enum.ToObject(typeof(MaterialProvider.AVATARGROUPS), typ);
        avt[0] = (int)myType;
    }


    public void ReceiveType(MaterialProvider.AVATARGROUPS typ)
    {
        myType = typ;
        avt[0] = (int)myType;
    }

    public void NewBloodcolor(Color col)
    {
        bloodColor = col;
        newColorSet = true;
    }

    public override void OnSpawned()
    {
        base.OnSpawned();
        // Clearing newColorSet makes the next blood spawn use startBloodColor unless NewBloodcolor
        // is called again.
        newColorSet = false;
        myPitch = GRND.Range(0.5f, 1.5f);
        // Any cage from the last life is released and forgotten, as in OnDespawned.
        if (cageCont != null)
            cageCont.Decage();

        cageCont = null;
    }

    public void DoJump()
    {

    }

    public void SpawnAvatarChange(SubSpawner subspwn)
    { //have the subspawner push material to the people
        subSpawner = subspwn;
        // The group and sub number are set on randomAvaScript before ChangeAvatar is called on it.
        randomAvaScript.AvatarGroupMode = subSpawner.peopleAvatarGroupMode;
        randomAvaScript.avatarSubNumber = subSpawner.peopleSubNumber;

        randomAvaScript.ChangeAvatar();

        chanceOfAppearance = subSpawner.chanceOfAppearance;

        //cage is toggled in the Cage itself   
        if (myType == MaterialProvider.AVATARGROUPS.ALIENS)
        {
            // myType is whatever the last ReceiveType or ReceiveIntType set, not the group just
            // copied from the subspawner; the message reaches this object and all its children.
            BroadcastMessage("RegisterCallCage", this, SendMessageOptions.DontRequireReceiver);
        }
    }

    public override void PostBeenHit(Collider col)
	{
        if (lastCollider != null)
        {
            hitPlayer = col.gameObject.GetComponent<PlayerIdentifier>().myPlayerNum;
            // The player object is told it smashed this person; a receiver is optional.
            lastCollider.gameObject.SendMessage("Smashed", this, SendMessageOptions.DontRequireReceiver);
            lastCollider = null;
        }
        else
        {
            hitPlayer = -1;
        }


        // Unlike the other props, the avatar identity avt goes with the score.
        CollectionManager.Instance.RegisterCollection(myPropType, avt, hitPlayer);
        SoundPlay(yells, true);
        // Both calls overwrite mySound and use the same myPitch, since usePitch true leaves it
        // unchanged.
        SoundPlay(bones, true);

        if (OptionsManager.bloodEnabled)
        {
            transGo = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.blood.transform);
            PoolConflictHelper.AddSpawn(transGo);
            transGo.position = transform.position + new Vector3(0, 1.5f, 0);
            transGo.parent = Persistence.SPAWNATTACH;

            // Pooled blood may keep a colour from an earlier use, so it is reset to the starting
            // colour, then overridden only if NewBloodcolor was called this spawn.
            if (transGo.GetComponent<Renderer>().material.color != startBloodColor)
            {
                transGo.GetComponent<Renderer>().material.color = startBloodColor;
            }

            if (newColorSet)
            {
                transGo.GetComponent<Renderer>().material.color = bloodColor;
            }



            transGo = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.bones.transform);
            PoolConflictHelper.AddSpawn(transGo);

            transGo.parent = Persistence.SPAWNATTACH;
            transGo.position = transform.position + new Vector3(0, 1.5f, 0);
            // The bones get a yaw turn of up to 170 degrees either way.
            transGo.eulerAngles = transGo.eulerAngles + new Vector3(0, GRND.Range(-170f, 170f), 0);

            transform.parent = Persistence.SPAWNATTACH;
        }
        else
        {
            //CREATE DEBRIS for when blood is disabled
            if (EnvironmentManager.Instance.currentEnviroSpawner != null)
            {
                if (EnvironmentManager.Instance.currentEnviroSpawner.enviroParticles != null)
                {
                    // The environment's particles are used only when both the environment spawner
                    // and its particles exist; any other case falls back to propsDebris.
                    transGo = PoolManager.Pools["Game"].Spawn(EnvironmentManager.Instance.currentEnviroSpawner.enviroParticles.transform);
                }
                else
                {
                    transGo = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.propsDebris.transform);
                }
            }
            else
            {
                transGo = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.propsDebris.transform);
            }

            PoolConflictHelper.AddSpawn(transGo);
            transGo.position = transform.position + new Vector3(0, 1.5f, 0);
            transGo.parent = Persistence.SPAWNATTACH;
        }





        rb.constraints = RigidbodyConstraints.None;
        // x from -5 to 0.4, y and z from -5 to 5, times 400 and applied up to 5.1 units off-centre
        // per axis; e.g. (-2,1,0) gives (-800,400,0) plus some spin.
        myTempforce = new Vector3(GRND.Range(-5,0.4f), GRND.Range(-5, 5), GRND.Range(-5, 5));
        forceFactor = 400f;

        rb.AddForceAtPosition(myTempforce * forceFactor, transform.position + new Vector3(GRND.Range(-rndFact, rndFact), GRND.Range(-rndFact, rndFact), GRND.Range(-rndFact, rndFact)));        
	}

    public bool TryEncage()
    {
        // Only ALIENS with a registered cage can be encaged; velocity is cut to 55 percent, so 20
        // units per second becomes 11.
        if (myType == MaterialProvider.AVATARGROUPS.ALIENS && cageCont != null)
        {
            cageCont.Encage();
            rb.velocity *= 0.55f;   //some scaleing so the sucky happens better
            return true;
        }

        return false;
    }

    #endregion Methods 
}
