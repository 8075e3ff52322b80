/*
 * Builds the keyframe data for a two-panel screen transition and stores it in the frames,
 * instructions and labels members, which this class uses but does not declare. Five named objects
 * are keyed: bottomPannel, topPannel, leftRail, rightRail and dark_bg. Across 48 frame slots, the
 * rails' x values first converge. Then the rails rise while the two panels close vertically and
 * dark_bg's alpha climbs to 1, with a short bounce. After a hold, the rails move out, the panels
 * part and the alpha drops back to 0. The instructions array is also 48 entries long, so its index
 * N lines up with frame_N, and the single label points at index 1.
 */
using UnityEngine;

/// <summary>
/// Subclass of Timeline that declares no members of its own and contributes only through its
/// getFile override. The full snapshots fix the unchanging channels. Panels and rails are scaled
/// 1.16 on x and y and 1 on z, while dark_bg keeps scale 1 and position (-1.56, 1.77). leftRail is
/// turned -180 degrees about z and rightRail stays at 0, a half-turn mirror between the two rails.
/// Every color is white, and only its alpha ever varies; alpha is the only channel that changes for
/// dark_bg.
/// </summary>
public class timeline_transition : Timeline {

	/// <summary>
	/// Assigns frames, then instructions, then labels, and none of the three reads another here.
	/// Each call allocates fresh arrays and a fresh dictionary, so the fields are replaced, not
	/// merged. In frames 8 to 16, each rail's y climbs by roughly 98 per frame, with leftRail going
	/// from -438.78 to 442.19. Over the same frames, bottomPannel's y steps grow from +3.84 to
	/// +218.04, so the gap between the panels shrinks from 1494.13 to 473.57 as dark_bg's alpha
	/// runs from 0.01 to 1. Frames 17 to 21 widen that gap to 539.24 and drop the alpha to 0.5.
	/// Frames 22 to 25 come back to exactly the frame 16 values, which frames 28 and 34 repeat.
	/// </summary>
	protected override void getFile()
	{
		// The outer index is the frame number shown in each frame_N comment, and each inner array
		// lists only the objects keyed at that frame. An entry passing null gives no value for
		// that channel. Frames 0 to 2, 28 and 34 are full snapshots with position, rotation, scale
		// and color for all five objects. The empty arrays at 26, 27, 29 to 33, 35 and 44 to 47
		// key nothing. Up to frame 7, leftRail's x runs -38.84, 18.46, 66.95, 106.64, 137.53,
		// 159.61, 172.81, 177.22, with steps shrinking from 57.3 to 4.41. Meanwhile rightRail
		// moves the other way, from 1402.53 to 1181.58.
		frames = new FrameInTransform[][]{
			new FrameInTransform[]{
				// frame_0
				new FrameInTransform("bottomPannel", new Vector3(689.05F, -1188.4F, +00.00F), new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("topPannel" , new Vector3(671.87F,  305.73F, +00.00F), new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("leftRail"  , new Vector3(-38.84F, -438.78F, +00.00F), new Vector3(+00.00F, +00.00F, -180.00F), new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("rightRail" , new Vector3(1402.53F, -438.78F, +00.00F), new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("dark_bg"   , new Vector3(-01.56F, +01.77F, +00.00F),  new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.00F, +1.00F, +1.00F) , new Color(1, +1, +1,  +0.0f) )
			},
			new FrameInTransform[]{
				// frame_1
				new FrameInTransform("bottomPannel", new Vector3(689.05F, -1188.4F, +00.00F), new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("topPannel" , new Vector3(671.87F,  305.73F, +00.00F), new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("leftRail"  , new Vector3(18.46F,  -438.78F, +00.00F), new Vector3(+00.00F, +00.00F, -180.00F), new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("rightRail" , new Vector3(1343.89F, -438.78F, +00.00F), new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("dark_bg"   , new Vector3(-01.56F, +01.77F, +00.00F),  new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.00F, +1.00F, +1.00F) , new Color(1, +1, +1,  +0.0f) )
			},
			new FrameInTransform[]{
				// frame_2
				new FrameInTransform("bottomPannel", new Vector3(689.05F, -1188.4F, +00.00F), new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("topPannel" , new Vector3(671.87F,  305.73F, +00.00F), new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("leftRail"  , new Vector3(66.95F,  -438.78F, +00.00F), new Vector3(+00.00F, +00.00F, -180.00F), new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("rightRail" , new Vector3(1294.33F, -438.78F, +00.00F), new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("dark_bg"   , new Vector3(-01.56F, +01.77F, +00.00F),  new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.00F, +1.00F, +1.00F) , new Color(1, +1, +1,  +0.0f) )
			},
			new FrameInTransform[]{
				// frame_3
				new FrameInTransform("leftRail" , new Vector3(106.64F, -438.78F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail", new Vector3(1253.72F, -438.78F, +00.00F), null,                                    null,                                    null ),
			},
			new FrameInTransform[]{
				// frame_4
				new FrameInTransform("leftRail" , new Vector3(137.53F, -438.78F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail", new Vector3(1222.19F, -438.78F, +00.00F), null,                                    null,                                    null ),
			},
			new FrameInTransform[]{
				// frame_5
				new FrameInTransform("leftRail" , new Vector3(159.61F, -438.78F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail", new Vector3(1199.61F, -438.78F, +00.00F), null,                                    null,                                    null ),
			},
			new FrameInTransform[]{
				// frame_6
				new FrameInTransform("leftRail" , new Vector3(172.81F, -438.78F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail", new Vector3(1186.12F, -438.78F, +00.00F), null,                                    null,                                    null ),
			},
			new FrameInTransform[]{
				// frame_7
				new FrameInTransform("leftRail" , new Vector3(177.22F, -438.78F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail", new Vector3(1181.58F, -438.78F, +00.00F), null,                                    null,                                    null ),
			},
			new FrameInTransform[]{
				// frame_8
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -1184.56F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F,  302.96F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.29F, -340.87F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F, -340.16F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.01f) ),
			},
			new FrameInTransform[]{
				// frame_9
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -1172.85F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F,  294.58F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.29F, -243.03F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F, -241.54F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.05f) ),
			},
			new FrameInTransform[]{
				// frame_10
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -1152.4F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F,  279.95F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.29F, -145.12F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F, -142.99F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.11f) ),
			},
			new FrameInTransform[]{
				// frame_11
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -1121.73F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F,  258.08F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.29F, -47.21F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F, -44.37F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.2f) ),
			},
			new FrameInTransform[]{
				// frame_12
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -1078.49F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F,  227.13F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.29F,  50.62F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  54.24F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.31f) ),
			},
			new FrameInTransform[]{
				// frame_13
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -1018.64F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F,  184.32F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.29F,  148.53F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  152.86F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.45f) ),
			},
			new FrameInTransform[]{
				// frame_14
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -934.93F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F,  124.46F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.29F,  246.44F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  251.41F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.61f) ),
			},
			new FrameInTransform[]{
				// frame_15
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -811.46F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F,  36.07F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.29F,  344.28F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  350.03F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.79f) ),
			},
			new FrameInTransform[]{
				// frame_16
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -593.42F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -119.85F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.22F,  442.19F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  448.65F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +1.0f) ),
			},
			new FrameInTransform[]{
				// frame_17
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -613.01F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -100.25F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.29F,  434.31F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  439.42F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.82f) ),
			},
			new FrameInTransform[]{
				// frame_18
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -620.26F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -93.08F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.29F,  426.35F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  430.26F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.68f) ),
			},
			new FrameInTransform[]{
				// frame_19
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -623.95F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -89.39F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.29F,  418.47F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  421.03F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.58f) ),
			},
			new FrameInTransform[]{
				// frame_20
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -625.79F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -87.54F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.29F,  410.52F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  411.87F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.52f) ),
			},
			new FrameInTransform[]{
				// frame_21
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -626.29F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -87.05F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.22F,  402.64F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  402.64F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.5f) ),
			},
			new FrameInTransform[]{
				// frame_22
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -624.23F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -89.1F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.29F,  412.44F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  414.07F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.53f) ),
			},
			new FrameInTransform[]{
				// frame_23
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -618.05F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -95.28F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.29F,  422.31F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  425.57F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.63f) ),
			},
			new FrameInTransform[]{
				// frame_24
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -607.83F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -105.51F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.29F,  432.25F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  437.08F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +0.78f) ),
			},
			new FrameInTransform[]{
				// frame_25
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -593.42F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -119.85F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("leftRail"     , new Vector3(177.22F,  442.19F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  448.65F, +00.00F), null,                                    null,                                    null ),
				new FrameInTransform("dark_bg"      , null,                                    null,                                    null,                                    new Color( +1,  +1.0f,  +1.0f , +1.0f) ),
			},
			new FrameInTransform[]{},
			new FrameInTransform[]{},
			new FrameInTransform[]{
				// frame_28
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -593.42F, +00.00F), new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -119.85F, +00.00F), new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("leftRail"     , new Vector3(177.22F,  442.19F, +00.00F), new Vector3(+00.00F, +00.00F, -180.00F), new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  448.65F, +00.00F), new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.16F, +1.16F, +1.00F) , new Color(1, +1, +1,  +1.0f) ),
				new FrameInTransform("dark_bg"      , new Vector3(-01.56F, +01.77F, +00.00F),  new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.00F, +1.00F, +1.00F) , new Color(1, +1, +1,  +1.0f) )
			},
			new FrameInTransform[]{},
			new FrameInTransform[]{},
			new FrameInTransform[]{},
			new FrameInTransform[]{},
			new FrameInTransform[]{},
			new FrameInTransform[]{
				// frame_34
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -593.42F, +00.00F), new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.16F, +1.16F, +1.00F) , new Color(+1, +1,  +1,  +1.0f) ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -119.85F, +00.00F), new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.16F, +1.16F, +1.00F) , new Color(+1, +1,  +1,  +1.0f) ),
				new FrameInTransform("leftRail"     , new Vector3(177.22F,  442.19F, +00.00F), new Vector3(+00.00F, +00.00F, -180.00F), new Vector3(+1.16F, +1.16F, +1.00F) , new Color(+1, +1,  +1,  +1.0f) ),
				new FrameInTransform("rightRail"    , new Vector3(1181.58F,  448.65F, +00.00F), new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.16F, +1.16F, +1.00F) , new Color(+1, +1,  +1,  +1.0f) ),
				new FrameInTransform("dark_bg"      , new Vector3(-01.56F, +01.77F, +00.00F),  new Vector3(+00.00F, +00.00F, +00.00F),  new Vector3(+1.00F, +1.00F, +1.00F) , new Color(+1, +1,  +1,  +1.0f) )
			},
			new FrameInTransform[]{},
			new FrameInTransform[]{
				// frame_36
				new FrameInTransform("leftRail" , new Vector3(-69.93F,  442.19F, +00), null, null, null ),
				new FrameInTransform("rightRail", new Vector3(1428.66F,  448.65F, +00), null, null, null ),
			},
			new FrameInTransform[]{
				// frame_37
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -598.25F, +00.00F), null, null, null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -116.58F, +00.00F), null, null, null ),
				new FrameInTransform("dark_bg"      , null, null, null, new Color( +1,  +1.0f,  +1.0f , +0.86f) ),
			},
			new FrameInTransform[]{
				// frame_38
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -614.22F, +00.00F), null, null, null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -105.36F, +00.00F), null, null, null ),
				new FrameInTransform("dark_bg"      , null, null, null, new Color( +1,  +1.0f,  +1.0f , +0.71f) ),
			},
			new FrameInTransform[]{
				// frame_39
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -644.18F, +00.00F), null, null, null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -83.71F, +00.00F), null, null, null ),
				new FrameInTransform("dark_bg"      , null, null, null, new Color( +1,  +1.0f,  +1.0f , +0.57f) ),
			},
			new FrameInTransform[]{
				// frame_40
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -692.89F, +00.00F), null, null, null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F, -47.71F, +00.00F), null, null, null ),
				new FrameInTransform("dark_bg"      , null, null, null, new Color( +1,  +1.0f,  +1.0f , +0.43f) ),
			},
			new FrameInTransform[]{
				// frame_41
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -769.5F, +00.00F), null, null, null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F,  9.58F, +00.00F), null, null, null ),
				new FrameInTransform("dark_bg"      , null, null, null, new Color( +1,  +1.0f,  +1.0f , +0.29f) ),
			},
			new FrameInTransform[]{
				// frame_42
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -894.88F, +00.00F), null, null, null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F,  104.65F, +00.00F), null, null, null ),
				new FrameInTransform("dark_bg"      , null, null, null, new Color( +1,  +1.0f,  +1.0f , +0.14f) ),
			},
			new FrameInTransform[]{
				// frame_43
				new FrameInTransform("bottomPannel" , new Vector3(689.05F, -1157.23F, +00.00F), null, null, null ),
				new FrameInTransform("topPannel"    , new Vector3(671.87F,  305.73F, +00.00F), null, null, null ),
				new FrameInTransform("dark_bg"      , null,                                    null, null, new Color( +1,  +1.0f,  +1.0f , +0.00f) ),
			},
			new FrameInTransform[]{},
			new FrameInTransform[]{},
			new FrameInTransform[]{},
			new FrameInTransform[]{},
		};
		
// Runs parallel to frames: one slot per frame index, with null meaning nothing at that frame, so
// adding or removing a frame needs the same change here to keep indices aligned. Only three slots
// are filled. A "sound" entry sits at 2, the last opening snapshot. An "event" named transit sits
// at 28, a full snapshot with the panels closed and dark_bg at alpha 1. A second "sound" sits at
// 34. After it, frames 36 to 43 move the rails out to x -69.93 and 1428.66, return topPannel to
// 305.73 and fade dark_bg's alpha from 0.86 to 0. The explicit size 48 must equal the initializer
// count, or compilation fails.
instructions = new Instruction[48]{
	null,
	null,
	new Instruction("sound","transition_screen_close_00"),
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	new Instruction("event","transit"),
	null,
	null,
	null,
	null,
	null,
	new Instruction("sound","transition_screen_open_00"),
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
	null,
};

// Maps the name show to index 1, which is frame_1 in frames and a null slot in instructions.
// frame_1 is a full snapshot with the panels apart, the rails at x 18.46 and 1343.89, and
// dark_bg's alpha at 0, one step into the rails' inward run. Keys match by exact string, and a
// duplicate key in this collection initializer would throw an ArgumentException when getFile runs.
labels = new System.Collections.Generic.Dictionary<string, int>(){
	{"show", 1}
};
	}
}
