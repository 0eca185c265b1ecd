// Stand-in for Prime31's GameCenterManager (iOS Game Center events); no event is ever raised here.
#pragma warning disable 67
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameCenterManager : MonoBehaviour
{
	public static event Action<List<GameCenterLeaderboard>> categoriesLoaded;
}
