/*
 * Plain serializable records: UserData holds every personal and card field as a string, and
 * PhotoData groups a list of PhotoElement entries, each with an id and a 2D position, rotation and
 * scale.
 */
using UnityEngine;
using System;

[Serializable]
public class UserData {
	public string firstName;
	public string secondName;
	public string height;
	public string weight;
	public string eyeColor;
	public string phoneNumber;
	public string address;
	public string gender;
	public string dateOfBirth;
	public string issueDate;
	public string expirationDate;
	public string idNumber;
	public string pictureId;
	public string templateId;
}

[Serializable]
public class PhotoElement
{
	public string id;
	public Vector2 position;
	public float rotation;
	public Vector2 scale;
}

[Serializable]
public class PhotoData
{
	public string id;
	public string photoId;
	public System.Collections.Generic.List<PhotoElement> elements;
}
