/*
 * Loads an encrypted country list from Resources, decrypts it and parses it into rootCountry. It
 * then fills countryDetail's continent and country by matching a country code from a web lookup
 * against each entry's iso_2. SetData must run before GetCountryNameByCountryCode, which reads
 * rootCountry.Data without a null check.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CountryModel {
	public static
	GeoJson
	countryDetail;
	public static
	RootCountryObject
	rootCountry;
	public static void
	SetData() {
		var
		textAsset = Resources.Load("Location/Location") as TextAsset;
		var
		json = AlneZo.PhoenixSecurity.Decrypt(textAsset.text, PhoenixSecurityKeys.locationKey);
		// JsonUtility cannot parse a bare top-level array, so the decrypted text is wrapped as the
		// Data member of an object.
		json = "{ \"Data\" :" + json + "}";
		rootCountry = JsonUtility.FromJson < RootCountryObject > (json);
		GetGeoDetail();
	}
	public static void
	GetGeoDetail() {
		// The lookup runs only while the `as` field is unset and a network is reachable, so an
		// earlier result is kept.
		if (countryDetail.@as == null && Application.internetReachability != NetworkReachability.NotReachable) {
			string ipData = HttpScript.Instance.Get("http://ip-api.com/json");
			countryDetail = JsonUtility.FromJson < GeoJson > (ipData);
		}
		if (rootCountry.Data != null) {
			// The match ignores case, so code "us" finds iso_2 "US". With a null code nothing
			// matches and both fields become empty.
			List < RootCountryObject.CountryData > countries = rootCountry.Data.Where(a => countryDetail.countryCode != null && a.iso_2.ToUpper() == countryDetail.countryCode.ToUpper()).ToList();
			if (countries.Count > 0) {
				countryDetail.continent = countries.First().continent;
				countryDetail.country = countries.First().name_en;
			} else {
				countryDetail.continent = string.Empty;
				countryDetail.country = string.Empty;
			}
		}
	}
	public static string
	GetCountryNameByCountryCode(string countryCode) {
		string countryName = string.Empty;
		List < RootCountryObject.CountryData > countries = rootCountry.Data.Where(a => a.iso_2.ToUpper() == countryCode.ToUpper()).ToList();
		if (countries.Count > 0) {
			countryName = countries.First().name_en;
		} else {
			countryName = string.Empty;
		}
		return countryName;
	}
}
