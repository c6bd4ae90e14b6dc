/*
 * Supplies autocomplete for Razor templates in a Scintilla editor. Initialise registers the icons,
 * and ShowIntellisence then reads the current line up to the caret. IsCursorInRazorBlock decides
 * which pattern applies, and the match produces either Context property names or quoted variable
 * names for a bracket accessor. The variable names come from RunTime, the enclosing
 * context-variable task or a Razor template task reached through _task. Suggestions are filtered
 * by the typed prefix, tagged with an icon index and shown with a fill-up character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Intellisense
{
	public class RazorIntellisenseProvider : IIntellisenseProvider
	{
		/// <summary>
		/// Source for the Current and Template lookups, which walk its parent tasks or read its
		/// Variables property.
		/// </summary>
		private Task _task;

		/// <summary>
		/// Image indices registered with Scintilla and later appended to each item as a "?n"
		/// suffix.
		/// </summary>
		private const int PropertyIcon = 0;
		private const int VariableIcon = 1;

		public RazorIntellisenseProvider(Task task)
		{
			_task = task;
		}

		public void Initialise(ScintillaNET.Scintilla scintilla)
		{
			scintilla.RegisterRgbaImage(PropertyIcon, Properties.Resources.PropertyIcon);
			scintilla.RegisterRgbaImage(VariableIcon, Properties.Resources.VariableIcon);
		}

		public void ShowIntellisence(ScintillaNET.Scintilla scintilla)
		{
			// Does nothing while a completion list is already open.
			if (!scintilla.AutoCActive)
			{
				IEnumerable<string> suggestions = null;

				var icon = -1;
				var fillUpsCharacter = 0;
				var fillUps = string.Empty;

				var currentLine = scintilla.Lines[scintilla.LineFromPosition(scintilla.CurrentPosition)];
				var caretPosition = scintilla.CurrentPosition - currentLine.Position;

				var text = currentLine.Text.Substring(0, caretPosition);

				bool isCursorInRazorBlock = IsCursorInRazorBlock(scintilla);
				Match match = null;

				if (isCursorInRazorBlock)
				{
					// Inside an @{ } block, Context must start the text or follow a non-word
					// character; outside one it must follow "@" or "@(". Group 2 is the partial
					// member name, and group 3 is an optional [" followed by a partial key.
					match = Regex.Match(text, @"(^|[^\w])Context\.([\w]*)(\[""\w*)?$");
				}
				else
				{
					match = Regex.Match(text, @"(@\(?)Context\.([\w]*)(\[""\w*)?$");
				}

				if (match.Success)
				{
					var member = match.Groups[2].Value;
					var accessor = match.Groups[3].Value;

					if (!string.IsNullOrEmpty(accessor))
					{
						switch (member)
						{
							case "Application":
								suggestions = GetSuggestions(RunTime.Variables);
								break;

							case "Workflow":
								suggestions = GetSuggestions(RunTime.ActiveWorkflow?.Variables);
								break;

							case "Current":
								suggestions = GetCurrentVariableNames();
								break;

							case "Template":
								suggestions = GetTemplateVariableNames();
								break;
						}

						// For text ending @Context.Workflow["Na the accessor is ["Na, of length 4.
						// That gives 3, which covers "Na, so the quoted suggestion replaces the
						// opening quote too.
						fillUpsCharacter = accessor.Length - 1;
						icon = VariableIcon;
						fillUps = "]";
					}
					else
					{
						// Public property names of Context become the suggestions; for
						// @Context.Wor the member length 3 covers "Wor".
						var properties = typeof(Objects.Context).GetProperties();
						suggestions = properties.Select(p => p.Name);
						fillUpsCharacter = member.Length;
						icon = PropertyIcon;
						fillUps = "[";
					}
				}

				if (suggestions != null && suggestions.Count() > 0)
				{
					// Get the text entered up to the caret.
					string textEntered = scintilla.GetTextRange(scintilla.CurrentPosition - fillUpsCharacter, fillUpsCharacter);

					// The list is not shown at all when the typed text is not a case-insensitive
					// prefix of any suggestion.
					if (string.IsNullOrEmpty(textEntered) || suggestions.Any(s => s.StartsWith(textEntered, StringComparison.OrdinalIgnoreCase)))
					{
						if (icon >= 0)
						{
							suggestions = suggestions.Select(s => s + "?" + icon);
						}

						// Items are joined by spaces and sorted; the icon suffix was already
						// added, so it takes part in the ordering.
						scintilla.AutoCShow(fillUpsCharacter, string.Join(" ", suggestions.OrderBy(s => s)));
						// Typing the fill-up character ("[" after a property, "]" after a
						// variable) accepts the selected item.
						scintilla.AutoCSetFillUps(fillUps);
					}
				}
			}
		}

		/// <summary>
		/// Scans every brace before the caret: "@{" opens a block, other braces count only inside a
		/// block, and falling back to level 0 ends it. Example: for "@{ if (x) { } " the level is 1
		/// at the caret, so the result is true.
		/// </summary>
		private bool IsCursorInRazorBlock(ScintillaNET.Scintilla scintilla)
		{
			bool inCodeBlock = false;
			var blockLevel = 0;

			var text = scintilla.Text;
			var braces = "{}".ToCharArray();

			int nextBraceIndex = text.IndexOfAny(braces);

			while (nextBraceIndex >= 0 && nextBraceIndex < scintilla.CurrentPosition)
			{
				char braceChar = text[nextBraceIndex];
				if (braceChar == '{')
				{
					// An opening curly brace.
					if (nextBraceIndex > 0 && text[nextBraceIndex - 1] == '@')
					{
						// An opening Razor code block.
						inCodeBlock = true;
						blockLevel++;
					}
					else if (inCodeBlock)
					{
						// An opening curly brace inside a Razor code block.
						blockLevel++;
					}
				}
				else
				{
					// A closing curly brace.
					if (inCodeBlock)
					{
						// A closing curly brace inside a Razor code block.
						blockLevel--;
					}

					if (blockLevel == 0)
					{
						// The Razor code block is closed.
						inCodeBlock = false;
					}
				}

				nextBraceIndex = text.IndexOfAny(braces, nextBraceIndex + 1);
			}

			return inCodeBlock;
		}

		/// <summary>
		/// Walks up from _task to the nearest ancestor implementing IContextVariableTask and quotes
		/// its variable names. Any exception from that task yields null, so no list is shown.
		/// </summary>
		private IEnumerable<string> GetCurrentVariableNames()
		{
			IContextVariableTask task = null;

			var parentTasks = _task.Parent.Tasks;
			var parentTask = parentTasks.GetParentTask(_task);

			while (parentTask != null)
			{
				if (parentTask is IContextVariableTask)
				{
					task = parentTask as IContextVariableTask;
					break;
				}

				parentTask = parentTasks.GetParentTask(parentTask);
			}

			if (task != null)
			{
				try
				{
					return task.GetContextVariableNames()?.Select(v => "\"" + v + "\"");
				}
				catch (Exception) { }
			}

			return null;
		}

		/// <summary>
		/// Gets variables when invoked by the Razor Template task.
		/// </summary>
		private IEnumerable<string> GetTemplateVariableNames()
		{
      // Matches the task by type name and reads its Variables property through reflection; any
      // other type, or a value that is not a List<Variable>, returns null.
      if (_task.GetType().Name == "RazorTemplateTask")
			{
				// Get the list of Variable objects for the task using Reflection.
				var variables = _task.GetType().GetProperty("Variables").GetValue(_task) as List<Variable>;

				if (variables != null)
				{
					return GetSuggestions(variables);
				}
			}

			return null;
		}

		/// <summary>
		/// Quotes each key so it fits inside the ["..."] accessor; a null list returns null, which
		/// suppresses the list.
		/// </summary>
		private static IEnumerable<string> GetSuggestions(List<Variable> variables)
		{
      return variables?.Select(v => "\"" + v.Key + "\"");
		}
	}
}
