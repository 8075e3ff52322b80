/*
 * Registers the gameplay scene and the prefabs that a run instantiates, using the builders shared
 * by the other Scenes parts. Nothing is built at registration. registerGameplay hands Engine a
 * scene builder and, through prefab, one factory per resource path. Each factory makes a fresh
 * object named after the last segment of its path, gives it a tk2dSprite, then lets its fill add
 * the rest. buildGameplay lays out the camera, the Initializer, the knight with its stats tables
 * set by reflection, and the HUD pieces.
 */
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The gameplay scene and the prefabs that the run instantiates.
	/// </summary>
	private static void registerGameplay()
	{
		// buildGameplay is only handed over here as the scene's builder; it does not run now.
		Engine.RegisterScene( "gameplay", buildGameplay );
		prefab( "MainChar/smoke", go => go.AddComponent<Smoke>() );
		prefab( "MainChar/rocket", go =>
		{
			go.AddComponent<ShadowCaster>();
			add<tk2dSprite>( "shadow", go.transform );
			add<tk2dSprite>( "flame", go.transform );
			// gloves and feet hang under knightVIP, so they sit 60 units above the rocket and move
			// with it.
			Transform vip = add<LocalVIP>( "knightVIP", go.transform ).transform;
			vip.localPosition = new Vector3( 0, 60, 0 );
			add<tk2dSprite>( "gloves", vip );
			add<tk2dSprite>( "feet", vip );
			obj( "groundVIP", go.transform ).transform.localPosition = new Vector3( 0, -80, 0 );
			go.AddComponent<Rocket>();
		} );
		foreach( string type in new[] { "gold", "life", "horn", "bomb", "potion" } )
			prefab( "powerups/" + type, go =>
			{
				go.AddComponent<SphereCollider>();
				go.AddComponent<Timeline>();
				add<tk2dSprite>( "item", go.transform );
				add<tk2dSprite>( "inside", go.transform );
				go.AddComponent<Powerup>().myType = type;
			} );
		prefab( "BombExplosion", go => go.AddComponent<Explosion>() );
		for( int level = 1; level <= 5; level++ )
		{
			// count is declared inside the loop, so each closure keeps its own value: 3 for Lv1 up
			// to 7 for Lv5. The shared level variable would read 6 by the time a factory runs.
			int count = level + 2;
			prefab( "enemies/particles/coinExplosionLv" + level, go => particles( go.AddComponent<NormalParticleExplosion>(), count ) );
		}
		prefab( "starburst", go =>
		{
			particles( go.AddComponent<RoundParticlesExplosion>(), 8 );
			go.GetComponent<Puppet>().state = ActiveState.Generic;
		} );
		prefab( "powerSpark" );
		prefab( "princessPointer" );
		prefab( "lifePopup" );
		prefab( "spdPopup", go =>
		{
			add<tk2dTextMesh>( "text", go.transform );
			go.AddComponent<PtsClip>();
		} );
		prefab( "bombPopup", go =>
		{
			go.AddComponent<Timeline>();
			add<tk2dTextMesh>( "text", go.transform );
			go.AddComponent<bomb_poppup>();
		} );
	}

	/// <summary>
	/// The camera under the shaker, the knight standing on the Initializer, and the HUD pieces.
	/// </summary>
	private static void buildGameplay()
	{
		// The camera sits under the Shaker at a local offset of (0, -768, -305), so any move of
		// the Shaker's transform carries the camera along.
		add<Camera>( "gameplayCam", add<Shaker>( "Shaker" ).transform ).transform.localPosition = new Vector3( 0, -768, -305 );
		add<Initializer>( "Initializer" ).transform.position = new Vector3( 0, -1000, 0 );

		GameObject knight = obj( "MainChar" );
		knight.transform.position = new Vector3( 0, -1000, 0 );
		knight.AddComponent<tk2dSprite>();
		MainCharStatsHandler stats = knight.AddComponent<MainCharStatsHandler>();
		set( stats, "speedLevels", new[] { 10f, 12f, 14f, 16f } );
		set( stats, "cooldownLevels", new[] { 30, 25, 20, 15 } );
		set( stats, "frictionLevels", new[] { .9f, .92f, .94f, .96f } );
		set( stats, "launchLevels", new[] { 20f, 25f, 30f, 35f } );
		set( stats, "fallLevels", new[] { 10f, 8f, 6f, 4f } );
		set( stats, "comboLoses", new[] { 1f, .8f, .6f, .4f } );
		set( stats, "armorGraphics", Array.ConvertAll( new[] { 0, 1, 2, 3 }, i => add<tk2dSpriteAnimation>( "armor" + i, knight.transform ) ) );
		set( stats, "burritoGraphics", add<tk2dSpriteAnimation>( "burrito", knight.transform ) );
		// Seven colours from i / 6: red (1, 0, 0) at i = 0, with green rising by 1/6 a step, up to
		// yellow (1, 1, 0) at i = 6.
		knight.AddComponent<SuperPowerScript>().colors = Array.ConvertAll( new[] { 0, 1, 2, 3, 4, 5, 6 }, i => new Color( 1, i / 6f, 0, 1 ) );
		knight.AddComponent<MainChar>();
		add<tk2dSprite>( "boot1", knight.transform );
		add<tk2dSprite>( "boot2", knight.transform );
		GameObject body = obj( "body", knight.transform );
		body.AddComponent<SphereCollider>().radius = 40;
		body.AddComponent<ColliderContainer>();
		add<tk2dAnimatedSprite>( "slash", knight.transform ).gameObject.AddComponent<Slash>();

		GameObject meter = obj( "speedMeter" );
		obj( "speed_current", meter.transform );
		add<tk2dTextMesh>( "textField", meter.transform );
		meter.AddComponent<SpeedMeter>().maxSpeed = 50;
		add<tk2dSprite>( "arrow" ).gameObject.AddComponent<OutOfScreenArrow>().toFol = knight.transform;
		AccelerometerShower tilt = add<AccelerometerShower>( "tilt" );
		set( tilt, "amp", 100f );
		obj( "dot", tilt.transform );
		add<tk2dTextMesh>( "fps" ).gameObject.AddComponent<FPSCounter>();
	}

	/// <summary>
	/// A prefab named after the end of its path, with a sprite and what fill adds.
	/// </summary>
	private static void prefab( string path, Action<GameObject> fill = null )
	{
		Engine.RegisterResource( path, () =>
		{
			// The name is what follows the last '/', so "powerups/gold" gives "gold". With no
			// slash, LastIndexOf is -1, so "starburst" keeps its whole path.
			GameObject go = new GameObject( path.Substring( path.LastIndexOf( '/' ) + 1 ) );
			go.AddComponent<tk2dSprite>();
			if( fill != null )
				fill( go );
			return go;
		} );
	}

	/// <summary>
	/// Adds count children named "particle" under the explosion, each with a tk2dSprite and a
	/// NormalParticle; a count of zero or less adds none.
	/// </summary>
	private static void particles( NormalParticleExplosion explosion, int count )
	{
		for( int i = 0; i < count; i++ )
			add<tk2dSprite>( "particle", explosion.transform ).gameObject.AddComponent<NormalParticle>();
	}
}
