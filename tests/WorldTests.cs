/*
 * Plays the scene and checks the world scripts: shrine lights flickering, the whiteout easing
 * shrines off in turn, snow materials getting the snow camera's texture and area, grass getting
 * the cube's position, clouds scrolling, the canvas scaling and the expander growing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : SceneTest {
	[Fact]
	public void ShrineLightsFlickerBetweenOneAndAHalfAndTwoAndAHalf() {
		var ranges = new List<float>();
		for (int frame = 0; frame < 180; ++frame) {
			Scene.Play(1);
			ranges.Add(Get<Light>("ShrineLight0").range);
		}
		Assert.All(ranges, range => Assert.InRange(range, 1.5f, 2.5f));
		// More than one distinct range shows the light really varies rather than holding one
		// value.
		Assert.True(ranges.Distinct().Count() > 1);
	}

	[Fact]
	public void TheWhiteoutEasesOffEachShrineInTurnSkippingOnesAlreadyEasing() {
		Get<WhiteoutTimingSystem>("Whiteout").SessionTimeSeconds = 3f;
		Scene.Play(1);
		// ShrineLight1 is set easing by hand, so the whiteout must pass over it when its turn
		// comes.
		Get<LightFlickerScript>("ShrineLight1").EaseOff(3f);
		Scene.Play(240);
		Assert.Equal(new[] { "Easing off shrine 1", "Easing off shrine 3", "Easing off shrine 4", "Easing off shrine 5", "Easing off shrine 6" }, Lines("Easing off"));
		// Easing carries on past zero, leaving a negative range.
		Assert.True(Get<Light>("ShrineLight0").range < 0f);
	}

	[Fact]
	public void SnowMaterialsGetTheRenderTextureAndTheSnowCamerasArea() {
		Find("SnowCamera").transform.position = new Vector3(5f, 20f, 0f);
		Scene.Play(2);
		SnowSystemManager manager = Get<SnowSystemManager>("SnowSystem");
		Assert.Same(manager.SnowObjectsRTLayer0, manager.SnowObjectsCameraLayer0.targetTexture);
		Material patch = Get<Renderer>("SnowPatch1").material;
		Assert.Same(manager.SnowObjectsRTLayer0, patch.GetTexture("_SnowDeformation"));
		// With the snow camera at x 5, z 0, the area runs from (15, 10) to (-5, -10), 20 units
		// each way around it.
		Assert.Equal(new Vector4(15f, 10f, -5f, -10f), patch.GetVector("_SnowData"));
		Assert.Equal(512f, patch.GetFloat("_SnowDataW"));
		Assert.Equal(512f, patch.GetFloat("_SnowDataH"));
		Assert.Equal(new Vector3(15f, 1f, 10f), Find("SnowTopLeftMarker").transform.position);
		Assert.Equal(new Vector3(-5f, 1f, -10f), Find("SnowBottomRightMarker").transform.position);

		GameObject clearBlock = Get<SnowCamera>("SnowCamera").m_clearBlock;
		// The clear block sits below the camera, at y 10 against its 20.
		Assert.Equal(new Vector3(5f, 10f, 0f), clearBlock.transform.position);
		manager.ResetSnow();
		Assert.False(clearBlock.activeSelf);
	}

	[Fact]
	public void GrassGetsItsShaderAndTheCubesPressurePoint() {
		Scene.Play(30, KeyCode.UpArrow);
		Material grass = Get<Renderer>("Grass").material;
		Vector3 cube = Find("PLAYER_CUBE").transform.position;
		Assert.Equal("Custom/GrassShader", grass.shader.name);
		Assert.Equal(new Color(cube.x, cube.y, cube.z, 0.5f), grass.GetColor("_PressurePoint"));
	}

	[Fact]
	public void CloudsScroll() {
		Scene.Play(30);
		// Clouds scroll 2 units per second of Time.time, HighClouds 0.1, so 30 frames of 1/60 s
		// give 0.05.
		Assert.Equal(2f * Time.time, Get<Renderer>("Clouds").material.mainTextureOffset.x, 5);
		Assert.Equal(30 * 0.1f / 60f, Get<Renderer>("HighClouds").material.mainTextureOffset.x, 5);
	}

	[Fact]
	public void TheCanvasScalesWithTheScreen() {
		Scene.Play(1);
		Assert.Equal(CanvasScaler.ScaleMode.ScaleWithScreenSize, Get<CanvasScaler>("Canvas").uiScaleMode);
	}

	[Fact]
	public void HoldingYScalesByAGrowingFactor() {
		Transform expander = Find("Expander").transform;
		Scene.Play(1, KeyCode.Y);
		float first = expander.localScale.x;
		Scene.Play(1, KeyCode.Y);
		float second = expander.localScale.x;
		// The second frame's scale-up beating the first frame's scale shows the factor grows while
		// Y is held; without Y the scale holds.
		Assert.True(second / first > first);
		Scene.Play(5);
		Assert.Equal(second, expander.localScale.x);
	}
}
