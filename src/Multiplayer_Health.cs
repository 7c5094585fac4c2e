/*
 * Holds a server-synced HP value. Writing through NetworkHP calls SetSyncVar, which marks dirty
 * bit 1 so the change is replicated. Assigning HP directly skips that. OnSerialize and
 * OnDeserialize pack and unpack HP in matching formats.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Multiplayer_Health : NetworkBehaviour
{
	[SyncVar]
	public float HP;


	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void UNetVersion() { }

    public float NetworkHP
	{
		get
		{
			return HP;
		}
		set
		{
			SetSyncVar(value, ref HP, 1U);
		}
	}

	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		// A full send writes only the raw float with no mask, which is what the initialState
		// branch of OnDeserialize expects.
		if (forceAll)
		{
			writer.Write(HP);
			return true;
		}
		bool wroteDirtyBits = false;
		if ((syncVarDirtyBits & 1U) != 0U)
		{
			if (!wroteDirtyBits)
			{
				writer.WritePackedUInt32(syncVarDirtyBits);
				wroteDirtyBits = true;
			}
			writer.Write(HP);
		}
		// A zero mask is still written when nothing changed, so the reader's ReadPackedUInt32
		// always has a value to consume.
		if (!wroteDirtyBits)
		{
			writer.WritePackedUInt32(syncVarDirtyBits);
		}
		return wroteDirtyBits;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		if (initialState)
		{
			HP = reader.ReadSingle();
			return;
		}
		uint dirtyBits = reader.ReadPackedUInt32();
		if ((dirtyBits & 1U) != 0U)
		{
			HP = reader.ReadSingle();
		}
	}

}
