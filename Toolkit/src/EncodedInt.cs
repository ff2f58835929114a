using UnityEngine;
using System;

[Serializable]
public struct EncodedInt
{

    #region Private stuff

    // XOR acc.Hash: key for the encryption
    private int xorHash;
    // Encrypted value
    private int encValue;
    // dummy value for fake detection
    private int fakeValue;
    // Unencrypted value: used for comparisons and faster acces
    private int plainValue;
    // Did the first init procedure take place ?
    private bool inited;

    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="val">Value for encoding.</param>
    private EncodedInt(int val)
    {
        // Left false so the key is created on first read or write, including for values filled in
        // by serialization, which bypass this constructor.
        inited = false;

        xorHash = 0;
        encValue = 0;
        fakeValue = 0;

        plainValue = val;
    }

    /// <summary>
    /// Implicit conversion from int
    /// </summary>
    /// <param name="value">value to encode</param>
    /// <returns></returns>
    public static implicit operator EncodedInt(int value)
    {
        // No key is made here; it is created lazily by the first getValue or setValue.
        return new EncodedInt(value);
    }

    /// <summary>
    /// Equals operator
    /// </summary>
    /// <param name="v1">Class instance</param>
    /// <param name="v2">Decoded value</param>
    /// <returns></returns>
    public static bool operator ==(EncodedInt v1, int v2)
    {
        return v1.getValue() == v2;
    }

    /// <summary>
    /// Not Equals operator
    /// </summary>
    /// <param name="v1">Class instance</param>
    /// <param name="v2">Decoded value</param>
    /// <returns></returns>
    public static bool operator !=(EncodedInt v1, int v2)
    {
        return !(v1.getValue() == v2);
    }


    /// <summary>
    /// Equals operator
    /// </summary>
    /// <param name="v1">Decoded value</param>
    /// <param name="v2">Class instance</param>
    /// <returns></returns>
    public static bool operator ==(int v1, EncodedInt v2)
    {
        return v1 == v2.getValue();
    }

    /// <summary>
    /// Not Equals operator
    /// </summary>
    /// <param name="v1">Decoded value</param>
    /// <param name="v2">Class instance</param>
    /// <returns></returns>
    public static bool operator !=(int v1, EncodedInt v2)
    {
        return !(v1 == v2.getValue());
    }

    /// <summary>
    /// Sets the value
    /// </summary>
    /// <param name="val">Value to set.</param>
    public void setValue(int val)
    {
        if (!inited)
        {
            // The key must exist before encoding; Init also encodes the current plainValue, which
            // is then overwritten below.
            Init(plainValue); // not to loose value set from inspector
        }

        encValue = val ^ xorHash;
        // Folding in the old fakeValue makes it depend on every earlier write, not only on val.
        fakeValue = val ^ (xorHash ^ 12345) ^ fakeValue;
        plainValue = val;
    }

    /// <summary>
    /// Returns decoded value
    /// </summary>
    /// <returns></returns>
    public int getValue()
    {
        if (!inited)
        {
            Init(plainValue); // not to loose value set from inspector
        }

        // Decodes from encValue rather than returning plainValue, so reads follow the scrambled
        // copy.
        return (encValue ^ xorHash);
    }

    /// <summary>
    /// Will be called only at first getValue or setValue after initialization with original value
    /// This will initialize encrypted value out of original,
    /// useful when you set value from inspector,
    /// otherwise these fields will be empty
    /// </summary>
    /// <param name="val"></param>
    private void Init(int val)
    {
        inited = true;

        // Range with int bounds excludes the max, so the key is 10000..999999999 and never 0, so
        // encValue never equals the stored number; e.g. 5 ^ 10000 = 10005.
        xorHash = UnityEngine.Random.Range(10000, 1000000000);
        encValue = val ^ xorHash;
        fakeValue = val ^ (xorHash ^ 12345) ^ fakeValue;
        plainValue = val;
    }

    #region Overriden stuff

    public override string ToString()
    {
        return getValue().ToString();
    }

    public string ToString(string format)
    {
        return getValue().ToString(format);
    }

    public override bool Equals(object obj)
    {
        // Only another EncodedInt can match; a boxed int with the same number returns false.
        if (!(obj is EncodedInt))
            return false;

        EncodedInt s = (EncodedInt)obj;

        return getValue() == s.getValue();
    }

    public bool Equals(EncodedInt p)
    {
        // Return true if the fields match:
        return getValue() == p.getValue();
    }

    /// <summary>
    /// Hash is the decoded number, so instances with equal values hash alike whatever their keys.
    /// </summary>
    public override int GetHashCode()
    {
        return getValue();
    }

    #endregion
}
