using UnityEngine;
using System;

/// <summary>
/// Serializable, so Unity stores the public fields below. The properties only read and write those
/// same fields and add no checks. Setting a property changes the field immediately.
/// </summary>
[Serializable]
public class GameTypes
{
    /// <summary>
    /// The identifier.
    /// </summary>
    public int id;
    /// <summary>
    /// The name.
    /// </summary>
    public string name;
    /// <summary>
    /// The bundle ID.
    /// </summary>
    public string bundleID;
    /// <summary>
    /// The keystore password.
    /// </summary>
    public string keystorePassword;
    /// <summary>
    /// The keystore alias.
    /// </summary>
    public string keystoreAlias;
    /// <summary>
    /// The background back.
    /// </summary>
    public Texture2D backgroundBack;
    /// <summary>
    /// The background path back.
    /// </summary>
    public string backgroundPathBack;
    /// <summary>
    /// The background front.
    /// </summary>
    public Texture2D backgroundFront;
    /// <summary>
    /// The background path front.
    /// </summary>
    public string backgroundPathFront;

    /// <summary>
    /// The particle prefab path.
    /// </summary>
    public string particlePrefabPath;

    /// <summary>
    /// The use particle in main.
    /// </summary>
    public bool useParticleInMain;

    /// <summary>
    /// The use animated texture.
    /// </summary>
    public bool useAnimatedTexture;

    /// <summary>
    /// The gui particle.
    /// </summary>
    public string guiParticle;

    /// <summary>
    /// The use gui particle.
    /// </summary>
    public bool useGuiParticle;

    /// <summary>
    /// Gets or sets the identifier.
    /// </summary>
    /// <value>The identifier.</value>
    public int Id
    {
        // Id and id are one value. Writing through either is seen by both.
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    /// <summary>
    /// Gets or sets the bundle ID.
    /// </summary>
    /// <value>The bundle ID.</value>
    public string BundleID
    {
        get
        {
            return bundleID;
        }
        set
        {
            bundleID = value;
        }
    }

    /// <summary>
    /// Gets or sets the keystore password.
    /// </summary>
    /// <value>The keystore password.</value>
    public string KeystorePassword
    {
        get
        {
            return keystorePassword;
        }
        set
        {
            keystorePassword = value;
        }
    }

    /// <summary>
    /// Gets or sets the keystore alias.
    /// </summary>
    /// <value>The keystore alias.</value>
    public string KeystoreAlias
    {
        get
        {
            return keystoreAlias;
        }
        set
        {
            keystoreAlias = value;
        }
    }

    /// <summary>
    /// Gets or sets the background.
    /// </summary>
    /// <value>The background.</value>
    public Texture2D BackgroundBack
    {
        // Each texture and its path are separate fields. Setting one does not load, clear or
        // update the other.
        get
        {
            return backgroundBack;
        }
        set
        {
            backgroundBack = value;
        }
    }

    /// <summary>
    /// Gets or sets the background path.
    /// </summary>
    /// <value>The background path.</value>
    public string BackgroundBackPath
    {
        // Named BackgroundBackPath but backed by backgroundPathBack. The front pair,
        // BackgroundPathFront and backgroundPathFront, follows the other word order.
        get
        {
            return backgroundPathBack;
        }
        set
        {
            backgroundPathBack = value;
        }
    }

    /// <summary>
    /// Gets or sets the background front.
    /// </summary>
    /// <value>The background front.</value>
    public Texture2D BackgroundFront
    {
        get
        {
            return backgroundFront;
        }
        set
        {
            backgroundFront = value;
        }
    }

    /// <summary>
    /// Gets or sets the background path front.
    /// </summary>
    /// <value>The background path front.</value>
    public string BackgroundPathFront
    {
        get
        {
            return backgroundPathFront;
        }
        set
        {
            backgroundPathFront = value;
        }
    }

    /// <summary>
    /// Gets or sets the particle prefab path.
    /// </summary>
    /// <value>The particle prefab path.</value>
    public string ParticlePrefabPath
    {
        get
        {
            return particlePrefabPath;
        }
        set
        {
            particlePrefabPath = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="GameTypes"/> use particle in main.
    /// </summary>
    /// <value><c>true</c> if use particle in main; otherwise, <c>false</c>.</value>
    public bool UseParticleInMain
    {
        // Each use flag is independent of its path. Setting it to true does not check that
        // particlePrefabPath or guiParticle holds a value.
        get
        {
            return useParticleInMain;
        }
        set
        {
            useParticleInMain = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="GameTypes"/> use animated texture.
    /// </summary>
    /// <value><c>true</c> if use animated texture; otherwise, <c>false</c>.</value>
    public bool UseAnimatedTexture
    {
        get
        {
            return useAnimatedTexture;
        }
        set
        {
            useAnimatedTexture = value;
        }
    }

    /// <summary>
    /// Gets or sets the gui particle.
    /// </summary>
    /// <value>The gui particle.</value>
    public string GuiParticle
    {
        get
        {
            return guiParticle;
        }
        set
        {
            guiParticle = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="GameTypes"/> use gui particle.
    /// </summary>
    /// <value><c>true</c> if use gui particle; otherwise, <c>false</c>.</value>
    public bool UseGuiParticle
    {
        get
        {
            return useGuiParticle;
        }
        set
        {
            useGuiParticle = value;
        }
    }
}
