using UnityEngine;

/// <summary>
/// This class would be use for retrieving good stuff (Blackjack, Block Hardcore ect)
/// </summary>
[System.Serializable]
public class BlockGame {
	/// <summary>
	/// Fields are private, so only the properties below expose them; gameID has no setter and is
	/// fixed by the constructor.
	/// </summary>
	int gameID; // The Block Game Id
	string gameName; // The Block Game Name
	string gameDescription; // Block Game Description
	string iTunesStore; // The iTunes Store Link
	string androidBundleStore; // The android Bundle Store Link

	// Store the block game logo
	Sprite image; // Block Game Logo

	// Just test and do some UI
	bool visible; // Is it visible
	
	// Check if we can/cannot promote this app
	bool promoted; // Mark if promoted or not

	// Check Promoted stuffs
	string promotionDescription; // Send the Game Promotion Description
	/// <summary>
	/// Promotion settings are not set by the constructor and keep their defaults (null, false or
	/// zero) until assigned through the properties.
	/// </summary>
	MasterNotification.MasterNotificationVisibility promotionVisibility; // Notification Visibility

	/// <summary>
	/// Kept as set; nothing in this record computes or updates it.
	/// </summary>
	int promotionDays; // How many days between now and the last promotion message we have sent
	/// <summary>
	/// Stored as given; this record does no counting or resetting of its own.
	/// </summary>
	int sessions; // How many sessions has the user played (resets on 0)
	string promotionLink;
	/// <summary>
	/// Public fields, unlike the rest, so callers may set them directly.
	/// </summary>
	public DataContainer.RatingPlatform myPlatform;
	public int iOSID;
	/// <summary>
	/// Only reachable through PromotionBundleID; not set by the constructor.
	/// </summary>
	string promotionBundleID;

	/// <summary>
	/// Creates a block game with its basic properties
	/// </summary>
	/// <param name="gameID"></param>
	/// <param name="gameName"></param>
	/// <param name="gameDescription"></param>
	/// <param name="imageSprite"></param>
	/// <param name="isVisible"></param>
	/// <param name="iStore"></param>
	/// <param name="androidBundleStore"></param>
	public BlockGame(int gameID, string gameName, string gameDescription, Sprite imageSprite, bool isVisible, string iStore, string androidBundleStore)
	{
		// Setting the block game properties
		this.gameID = gameID;
		// Every constructor argument is stored as passed, without null checks or copying, so null
		// links stay null.
		this.gameName = gameName;
		this.gameDescription = gameDescription;
		this.image = imageSprite;
		this.visible = isVisible;
		this.iTunesStore = iStore;
		// Promoted defaults to false here because the constructor never sets it.
		this.androidBundleStore = androidBundleStore;
	}

	/// <summary>
	/// Gets or sets the game description.
	/// </summary>
	/// <value>The description.</value>
	public string Description
	{
		get
		{
			return gameDescription;
		}
		set
		{
			gameDescription = value;
		}
	}

	/// <summary>
	/// Gets or sets the game name.
	/// </summary>
	/// <value>The name.</value>
	public string Name
	{
		get
		{
			return gameName;
		}
		set
		{
			gameName = value;
		}
	}

	/// <summary>
	/// Gets or sets the app store link of the game
	/// </summary>
	public string iTunesStoreLink
	{
		get
		{
			return iTunesStore;
		}
		set
		{
			iTunesStore = value;
		}
	}

	/// <summary>
	/// Gets or sets the android bundle store link of the game
	/// </summary>
	public string AndroidBundleStore
	{
		get
		{
			return androidBundleStore;
		}
		set
		{
			androidBundleStore = value;
		}
	}

	/// <summary>
	/// Gets or sets the image.
	/// </summary>
	/// <value>The image.</value>
	public Sprite Image
	{
		get
		{
			return image;
		}
		set
		{
			image = value;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="BlockGame"/> is visible.
	/// </summary>
	/// <value><c>true</c> if is visible; otherwise, <c>false</c>.</value>
	public bool IsVisible
	{
		get
		{
			return visible;
		}
		set
		{
			visible = value;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="BlockGame"/> is promoted.
	/// </summary>
	/// <value><c>true</c> if is promoted; otherwise, <c>false</c>.</value>
	public bool IsPromoted
	{
		get
		{
			return promoted;
		}
		set
		{
			promoted = value;
		}
	}
	
	/// <summary>
	/// Gets or sets the promotion description.
	/// </summary>
	/// <value>The promotion description.</value>
	public string PromotionDescription
	{
		get
		{
			return promotionDescription;
		}
		set
		{
			promotionDescription = value;
		}
	}
	
	/// <summary>
	/// Gets or sets the promotion visibility.
	/// </summary>
	/// <value>The promotion visibility.</value>
	public MasterNotification.MasterNotificationVisibility PromotionVisibility
	{
		get
		{
			return promotionVisibility;
		}
		set
		{
			promotionVisibility = value;
		}
	}

	/// <summary>
	/// Gets the game ID.
	/// </summary>
	/// <value>The game I.</value>
	public int GameID
	{
		// Read-only so an instance keeps the ID it was built with.
		get
		{
			return gameID;
		}
	}

	/// <summary>
	/// Gets or sets the promotion days.
	/// </summary>
	/// <value>The promotion days.</value>
	public int PromotionDays
	{
		get
		{
			return promotionDays;
		}
		set
		{
			promotionDays = value;
		}
	}

	/// <summary>
	/// Gets or sets the sessions.
	/// </summary>
	/// <value>The sessions.</value>
	public int Sessions
	{
		get
		{
			return sessions;
		}
		set
		{
			sessions = value;
		}
	}

	/// <summary>
	/// Gets or sets the promotion link.
	/// </summary>
	/// <value>The promotion link.</value>
	public string PromotionLink
	{
		get
		{
			return promotionLink;
		}
		set
		{
			promotionLink = value;
		}
	} 

	/// <summary>
	/// Gets or sets the promotion bundle ID.
	/// </summary>
	/// <value>The promotion bundle ID.</value>
	public string PromotionBundleID
	{
		get
		{
			return promotionBundleID;
		}
		set
		{
			promotionBundleID = value;
		}
	}
}
