/*
 * Holds one creature record as a flat set of typed values. Each private field below is exposed by
 * a public property with the same name and a capitalized first letter. Its getter returns the
 * field and its setter overwrites it, with no validation, conversion, events or cross-field
 * checks. The class implements IDataBean from the ExcelParser namespace and adds no methods of its
 * own, so every read returns exactly what was last assigned. Until a setter runs, int fields read
 * 0, float fields 0f and string fields null.
 */
using ExcelParser;
using UnityEngine;

public class OceanCreatureBean : IDataBean
{
	/// <summary>
	/// Stored as given: nothing here checks that the identifier is positive or unique, so two
	/// instances may hold the same ID.
	/// </summary>
	private int iD;
	/// <summary>
	/// String fields such as this one may hold null or an empty string, and the property returns
	/// whichever was stored without substituting anything.
	/// </summary>
	private string nameZN;
	private int type;
	private int animal_type;
	/// <summary>
	/// Declared as a float, unlike most numeric fields here, so fractional values are kept: setting
	/// 1.5f reads back 1.5f.
	/// </summary>
	private float island_transform;
	/// <summary>
	/// Five int fields, assetModule and assetModule1 to assetModule4, are interleaved with the
	/// string fields. The class keeps no link between any of them, so setting one leaves the others
	/// untouched.
	/// </summary>
	private int assetModule;
	private string abname;
	private int assetModule1;
	private string modelAbname;
	private string abnameSamesize;
	private string model;
	private int assetModule2;
	private string iconAbname;
	private string card;
	private string cardAbname;
	private int assetModule3;
	private string animation1;
	private int assetModule4;
	private int scope;
	/// <summary>
	/// Camera, ViewDistance1 and ViewDistance2 are floats while DepressionAngle is an int. A caller
	/// holding an angle such as 12.7 must convert it explicitly before it can be stored.
	/// </summary>
	private float camera;
	private float viewDistance1;
	private float viewDistance2;
	private int depressionAngle;
	/// <summary>
	/// DepressionX, DepressionY and DepressionZ are three independent floats. Nothing here combines
	/// them into a Vector3, so callers read each axis separately.
	/// </summary>
	private float depressionX;
	private float depressionY;
	private float depressionZ;
	/// <summary>
	/// The ten speed fields from divingSpeed to quickFlyingSpeed are all ints, so a speed holds
	/// only whole numbers, and a negative value is accepted as is.
	/// </summary>
	private int divingSpeed;
	private int quickDivingSpeed;
	private int swimmingSpeed;
	private int quickSwimmingSpeed;
	private int walkingSpeed;
	private int runningSpeed;
	private int searFloorWalkingSpeed;
	private int searFloorRunningSpeed;
	private int flyingSpeed;
	private int quickFlyingSpeed;
	private int playMode;
	/// <summary>
	/// HandBook and HandBookSort are ints, and the seven fields after them, from handBookSize to
	/// handBookRotationZ, are floats. Position has only X and Y, while rotation has all three axes.
	/// </summary>
	private int handBook;
	private int handBookSort;
	private float handBookSize;
	private float handBookModelScale;
	private float handBookPositionX;
	private float handBookPositionY;
	private float handBookRotationX;
	private float handBookRotationY;
	private float handBookRotationZ;
	/// <summary>
	/// Kept as a plain int; no comparison against any level happens in this class.
	/// </summary>
	private int needOceanLevel;
	/// <summary>
	/// The six Food slots and four NotFood slots are separate int fields rather than arrays, so a
	/// caller wanting all of them must read Food1 to Food6 and NotFood1 to NotFood4 one by one. An
	/// unset slot reads 0 and cannot be told apart from an explicit 0.
	/// </summary>
	private int food1;
	private int food2;
	private int food3;
	private int food4;
	private int food5;
	private int food6;
	private int notFood1;
	private int notFood2;
	private int notFood3;
	private int notFood4;
	/// <summary>
	/// Only one Area field exists, numbered 1.
	/// </summary>
	private int area1;
	/// <summary>
	/// Scale and ScaleW are separate floats, as are PosX and PosY. For example, setting Scale to 2f
	/// leaves ScaleW at whatever it held before.
	/// </summary>
	private float scale;
	private float scaleW;
	private float posX;
	private float posY;

	/// <summary>
	/// Every property below is a direct pass-through, so a read right after a write returns the
	/// written value: after ID = 1001, ID yields 1001.
	/// </summary>
	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}

	public string NameZN
	{
		get { return nameZN; }
		set { nameZN = value; }
	}

	public int Type
	{
		get { return type; }
		set { type = value; }
	}

	public int Animal_type
	{
		get { return animal_type; }
		set { animal_type = value; }
	}

	public float Island_transform
	{
		get { return island_transform; }
		set { island_transform = value; }
	}

	public int AssetModule
	{
		get { return assetModule; }
		set { assetModule = value; }
	}

	public string Abname
	{
		get { return abname; }
		set { abname = value; }
	}

	public int AssetModule1
	{
		get { return assetModule1; }
		set { assetModule1 = value; }
	}

	public string ModelAbname
	{
		get { return modelAbname; }
		set { modelAbname = value; }
	}

	public string AbnameSamesize
	{
		get { return abnameSamesize; }
		set { abnameSamesize = value; }
	}

	public string Model
	{
		get { return model; }
		set { model = value; }
	}

	public int AssetModule2
	{
		get { return assetModule2; }
		set { assetModule2 = value; }
	}

	public string IconAbname
	{
		get { return iconAbname; }
		set { iconAbname = value; }
	}

	public string Card
	{
		get { return card; }
		set { card = value; }
	}

	public string CardAbname
	{
		get { return cardAbname; }
		set { cardAbname = value; }
	}

	public int AssetModule3
	{
		get { return assetModule3; }
		set { assetModule3 = value; }
	}

	public string Animation1
	{
		get { return animation1; }
		set { animation1 = value; }
	}

	public int AssetModule4
	{
		get { return assetModule4; }
		set { assetModule4 = value; }
	}

	public int Scope
	{
		get { return scope; }
		set { scope = value; }
	}

	public float Camera
	{
		get { return camera; }
		set { camera = value; }
	}

	public float ViewDistance1
	{
		get { return viewDistance1; }
		set { viewDistance1 = value; }
	}

	public float ViewDistance2
	{
		get { return viewDistance2; }
		set { viewDistance2 = value; }
	}

	public int DepressionAngle
	{
		get { return depressionAngle; }
		set { depressionAngle = value; }
	}

	public float DepressionX
	{
		get { return depressionX; }
		set { depressionX = value; }
	}

	public float DepressionY
	{
		get { return depressionY; }
		set { depressionY = value; }
	}

	public float DepressionZ
	{
		get { return depressionZ; }
		set { depressionZ = value; }
	}

	public int DivingSpeed
	{
		get { return divingSpeed; }
		set { divingSpeed = value; }
	}

	public int QuickDivingSpeed
	{
		get { return quickDivingSpeed; }
		set { quickDivingSpeed = value; }
	}

	public int SwimmingSpeed
	{
		get { return swimmingSpeed; }
		set { swimmingSpeed = value; }
	}

	public int QuickSwimmingSpeed
	{
		get { return quickSwimmingSpeed; }
		set { quickSwimmingSpeed = value; }
	}

	public int WalkingSpeed
	{
		get { return walkingSpeed; }
		set { walkingSpeed = value; }
	}

	public int RunningSpeed
	{
		get { return runningSpeed; }
		set { runningSpeed = value; }
	}

	public int SearFloorWalkingSpeed
	{
		get { return searFloorWalkingSpeed; }
		set { searFloorWalkingSpeed = value; }
	}

	public int SearFloorRunningSpeed
	{
		get { return searFloorRunningSpeed; }
		set { searFloorRunningSpeed = value; }
	}

	public int FlyingSpeed
	{
		get { return flyingSpeed; }
		set { flyingSpeed = value; }
	}

	public int QuickFlyingSpeed
	{
		get { return quickFlyingSpeed; }
		set { quickFlyingSpeed = value; }
	}

	public int PlayMode
	{
		get { return playMode; }
		set { playMode = value; }
	}

	public int HandBook
	{
		get { return handBook; }
		set { handBook = value; }
	}

	public int HandBookSort
	{
		get { return handBookSort; }
		set { handBookSort = value; }
	}

	public float HandBookSize
	{
		get { return handBookSize; }
		set { handBookSize = value; }
	}

	public float HandBookModelScale
	{
		get { return handBookModelScale; }
		set { handBookModelScale = value; }
	}

	public float HandBookPositionX
	{
		get { return handBookPositionX; }
		set { handBookPositionX = value; }
	}

	public float HandBookPositionY
	{
		get { return handBookPositionY; }
		set { handBookPositionY = value; }
	}

	public float HandBookRotationX
	{
		get { return handBookRotationX; }
		set { handBookRotationX = value; }
	}

	public float HandBookRotationY
	{
		get { return handBookRotationY; }
		set { handBookRotationY = value; }
	}

	public float HandBookRotationZ
	{
		get { return handBookRotationZ; }
		set { handBookRotationZ = value; }
	}

	public int NeedOceanLevel
	{
		get { return needOceanLevel; }
		set { needOceanLevel = value; }
	}

	public int Food1
	{
		get { return food1; }
		set { food1 = value; }
	}

	public int Food2
	{
		get { return food2; }
		set { food2 = value; }
	}

	public int Food3
	{
		get { return food3; }
		set { food3 = value; }
	}

	public int Food4
	{
		get { return food4; }
		set { food4 = value; }
	}

	public int Food5
	{
		get { return food5; }
		set { food5 = value; }
	}

	public int Food6
	{
		get { return food6; }
		set { food6 = value; }
	}

	public int NotFood1
	{
		get { return notFood1; }
		set { notFood1 = value; }
	}

	public int NotFood2
	{
		get { return notFood2; }
		set { notFood2 = value; }
	}

	public int NotFood3
	{
		get { return notFood3; }
		set { notFood3 = value; }
	}

	public int NotFood4
	{
		get { return notFood4; }
		set { notFood4 = value; }
	}

	public int Area1
	{
		get { return area1; }
		set { area1 = value; }
	}

	public float Scale
	{
		get { return scale; }
		set { scale = value; }
	}

	public float ScaleW
	{
		get { return scaleW; }
		set { scaleW = value; }
	}

	public float PosX
	{
		get { return posX; }
		set { posX = value; }
	}

	public float PosY
	{
		get { return posY; }
		set { posY = value; }
	}
}
