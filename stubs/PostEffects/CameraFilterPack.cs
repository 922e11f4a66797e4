// Stand-in of Camera Filter Pack (CameraFilterPack_* camera components): components that hold the settings the game sets; nothing is drawn.
using UnityEngine;

public class CameraFilterPack_AAA_SuperComputer : MonoBehaviour { public float Shape; }
public class CameraFilterPack_TV_Chromatical : MonoBehaviour { public float Fade; }
public class CameraFilterPack_AAA_SuperHexagon : MonoBehaviour { public float _AlphaHexa; }
public class CameraFilterPack_FX_Screens : MonoBehaviour { public float Tiles; public float PosX; }
public class CameraFilterPack_Colors_Adjust_PreFilters : MonoBehaviour { public float FadeFX; }
/// <summary>
/// This stub declares no settings; the package's own VHS filter exposes tunable fields, so only
/// adding or finding this component works here.
/// </summary>
public class CameraFilterPack_Real_VHS : MonoBehaviour { }
public class CameraFilterPack_Drawing_Paper3 : MonoBehaviour { public float Fade_With_Original; }
public class CameraFilterPack_FX_Glitch1 : MonoBehaviour { public float Glitch; }
public class CameraFilterPack_FX_Glitch3 : MonoBehaviour { public float _Glitch; }
public class CameraFilterPack_TV_WideScreenHorizontal : MonoBehaviour { public float Size; public float Smooth; }
public class CameraFilterPack_FX_Spot : MonoBehaviour { public float Radius; }
public class CameraFilterPack_NightVision_4 : MonoBehaviour { public float FadeFX; }
public class CameraFilterPack_TV_ARCADE_2 : MonoBehaviour { public float Fade; }
public class CameraFilterPack_FX_EarthQuake : MonoBehaviour { public float Speed; public float X; public float Y; }
public class CameraFilterPack_TV_Tiles : MonoBehaviour { public float Fade; }
