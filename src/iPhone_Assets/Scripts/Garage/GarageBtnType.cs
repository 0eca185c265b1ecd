/*
 * Enumerates button kinds, with values in declaration order from Racing 0 to FreeMode 10.
 */
using UnityEngine;

public enum GarageBtnType
{
	Racing,
	Factory,
	Marketing,
	Delete,
	Back,
	Tutor,
	goToDelConfirm,
	goToDelCancel,
	Commercial,
	buyCP,
	FreeMode
}
