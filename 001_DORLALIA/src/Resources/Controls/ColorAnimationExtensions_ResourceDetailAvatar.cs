using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DORLALIA.Resources.Controls;

[GeneratedCode("CommunityToolkit.Maui.SourceGenerators.Generators.TextColorToGenerator", "1.0.0.0")]
[ExcludeFromCodeCoverage]
public static class ColorAnimationExtensions_ResourceDetailAvatar
{
	public static Task<bool> TextColorTo(this global::DORLALIA.Resources.Controls.ResourceDetailAvatar? element, global::Microsoft.Maui.Graphics.Color color, uint rate = 16U, uint length = 250U, global::Microsoft.Maui.Easing? easing = null, System.Threading.CancellationToken token = default)
	{
		token.ThrowIfCancellationRequested();
		ArgumentNullException.ThrowIfNull(element);
		ArgumentNullException.ThrowIfNull(color);
		if (element is not global::Microsoft.Maui.ITextStyle)
		{
			throw new ArgumentException("Element must implement ITextStyle", "element");
		}

		if (element.TextColor == null)
		{
			element.TextColor = global::Microsoft.Maui.Graphics.Colors.Transparent;
		}
		var animationCompletionSource = new TaskCompletionSource<bool>();
		try
		{
			var animation = new global::Microsoft.Maui.Controls.Animation();
			animation.Add(0, 1, AnimateRed(element, color.Red));
			animation.Add(0, 1, AnimateGreen(element, color.Green));
			animation.Add(0, 1, AnimateBlue(element, color.Blue));
			animation.Add(0, 1, AnimateAlpha(element, color.Alpha));
			animation.Commit(element, "TextColorTo", rate, length, easing, (double d, bool b) => animationCompletionSource.SetResult(result: true));
		}
		catch (ArgumentException)
		{
			animationCompletionSource.SetResult(false);
		}

		return animationCompletionSource.Task.WaitAsync(token);
	}

	/// <summary>Implementation for <see cref="TextColorTo" />.</summary>
	/// <param name="element">The implementer of <see cref="T:Microsoft.Maui.ITextStyle" />.</param>
	/// <param name="targetRed">The component value of the target color to animate to during this <see cref="T:Microsoft.Maui.Controls.Animation" />.</param>
	internal static global::Microsoft.Maui.Controls.Animation AnimateRed(global::DORLALIA.Resources.Controls.ResourceDetailAvatar? element, float targetRed) => new(v => element.TextColor = global::CommunityToolkit.Maui.Core.Extensions.ColorConversionExtensions.WithRed(element.TextColor, v), element.TextColor.Red, targetRed, null, null);
	/// <summary>Implementation for <see cref="TextColorTo" />.</summary>
	/// <param name="element">The implementer of <see cref="T:Microsoft.Maui.ITextStyle" />.</param>
	/// <param name="targetGreen">The component value of the target color to animate to during this <see cref="T:Microsoft.Maui.Controls.Animation" />.</param>
	internal static global::Microsoft.Maui.Controls.Animation AnimateGreen(global::DORLALIA.Resources.Controls.ResourceDetailAvatar? element, float targetGreen) => new(v => element.TextColor = global::CommunityToolkit.Maui.Core.Extensions.ColorConversionExtensions.WithGreen(element.TextColor, v), element.TextColor.Green, targetGreen, null, null);
	/// <summary>Implementation for <see cref="TextColorTo" />.</summary>
	/// <param name="element">The implementer of <see cref="T:Microsoft.Maui.ITextStyle" />.</param>
	/// <param name="targetBlue">The component value of the target color to animate to during this <see cref="T:Microsoft.Maui.Controls.Animation" />.</param>
	internal static global::Microsoft.Maui.Controls.Animation AnimateBlue(global::DORLALIA.Resources.Controls.ResourceDetailAvatar? element, float targetBlue) => new(v => element.TextColor = global::CommunityToolkit.Maui.Core.Extensions.ColorConversionExtensions.WithBlue(element.TextColor, v), element.TextColor.Blue, targetBlue, null, null);
	/// <summary>Implementation for <see cref="TextColorTo" />.</summary>
	/// <param name="element">The implementer of <see cref="T:Microsoft.Maui.ITextStyle" />.</param>
	/// <param name="targetAlpha">The component value of the target color to animate to during this <see cref="T:Microsoft.Maui.Controls.Animation" />.</param>
	internal static global::Microsoft.Maui.Controls.Animation AnimateAlpha(global::DORLALIA.Resources.Controls.ResourceDetailAvatar? element, float targetAlpha) => new(v => element.TextColor = element.TextColor.WithAlpha((float)v), element.TextColor.Alpha, targetAlpha, null, null);
}
