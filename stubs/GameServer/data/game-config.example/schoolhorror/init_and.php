<?xml version="1.0" encoding="UTF-8"?>
<settings>
	<adenable>adon</adenable>
	<bannermode>nend</bannermode>
	<bigbannermode>nend</bigbannermode>
	<wallmode>adcrops</wallmode>
	<adcropswallurl>http://ad-wall.example/list</adcropswallurl>
	<actadpackage>com.example.actad</actadpackage>
	<actadrate>5</actadrate>
	<interstitialmode>imobile</interstitialmode>
	<reviewurl>https://play.google.com/store/apps/developer?id=ExampleDeveloper</reviewurl>
	<toolpos>20</toolpos>
</settings>
