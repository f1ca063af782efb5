// The Unity player's part: loads the scene, plays frames and delivers the player's clicks, typed one a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program {
	/// <summary>
	/// A fixed step of 0.02 s per simulated frame, so "wait 1" plays Math.Round(1 / 0.02) = 50
	/// frames.
	/// </summary>
	const float frame = 0.02f;
	/// <summary>
	/// Lets paths and calls reach private and static members, including static members declared on
	/// base classes.
	/// </summary>
	const BindingFlags members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;

	static void Main () {
		// With the invariant culture, float.Parse and System.Convert.ChangeType read "." as the
		// decimal point whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scene.Load();
		// One frame before any input, so every component's Start has run before the first command.
		Engine.Frame(frame);
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Run(line.Trim());
			} catch (Exception e) {
				// Reflection wraps a thrown exception in TargetInvocationException, so the inner
				// message is printed; the loop then goes on reading lines.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
		Application.Quit();
	}

	static void Run (string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (words[0] == "wait") {
			// "wait 0.01" gives 0.5, which Math.Round rounds to even, 0, so no frame is played.
			for (int i = (int) Math.Round(float.Parse(words[1]) / frame) ; i > 0 ; --i)
				Engine.Frame(frame);
		} else if (words[0] == "pause") {
			// Engine.Send only finds methods with no parameters, so OnApplicationPause is called
			// with no argument.
			Engine.Send("OnApplicationPause");
		} else if (words[0] == "quit") {
			Application.Quit();
		} else if (words.Length > 2 && words[1] == "=") {
			object owner = Owner(words[0], out Type type, out string name);
			MemberInfo member = Member(type, name);
			string value = string.Join(" ", words.Skip(2));
			if (member is FieldInfo field)
				field.SetValue(owner, Convert(value, field.FieldType));
			else
				((PropertyInfo) member).SetValue(owner, Convert(value, ((PropertyInfo) member).PropertyType));
		} else {
			object owner = Owner(words[0], out Type type, out string name);
			// If the name is a method, it is called with the remaining words as arguments;
			// otherwise the member's value is printed, so "Game.gold" reads a field.
			if (type.GetMethods(members).Any(m => m.Name == name)) {
				object result = Call(owner, type, name, words.Skip(1).ToArray(), out bool returns);
				// A void method prints nothing.
				if (returns)
					Console.WriteLine(result ?? "null");
			} else {
				Console.WriteLine(Get(owner, type, name) ?? "null");
			}
		}
	}

	// Walks PATH up to its last member: a game class (the scene's object of it), then fields, properties and [i].
	static object Owner (string path, out Type type, out string last) {
		string[] parts = path.Split('.');
		// The first part must name a type, exactly as written, in the assembly that holds Game.
		type = typeof(Game).Assembly.GetType(parts[0]) ?? throw new Exception("no class " + parts[0]);
		// A class with no scene object gives a null owner, which still works for static members.
		object owner = Scene.objects.GetValueOrDefault(type);
		for (int i = 1 ; i < parts.Length - 1 ; ++i) {
			owner = Get(owner, type, parts[i]) ?? throw new Exception(parts[i] + " is null");
			type = owner.GetType();
		}
		last = parts[parts.Length - 1];
		return owner;
	}

	static object Get (object owner, Type type, string part) {
		// "rows[2]" splits into "rows", "2" and "", so the odd pieces are indexes; "a[1][0]"
		// indexes twice.
		string[] pieces = part.Split('[', ']');
		MemberInfo member = Member(type, pieces[0]);
		object value = member is FieldInfo field ? field.GetValue(owner) : ((PropertyInfo) member).GetValue(owner);
		for (int i = 1 ; i < pieces.Length ; i += 2)
			value = ((IList) value)[int.Parse(pieces[i])];
		return value;
	}

	static MemberInfo Member (Type type, string name) {
		// Only fields and properties; methods are matched separately in Call.
		return type.GetMember(name, members).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo)
			?? throw new Exception("no member " + name + " in " + type.Name);
	}

	static object Call (object owner, Type type, string name, string[] args, out bool returns) {
		// Overloads are tried in the order reflection lists them; the first one that fits and
		// whose arguments all convert is invoked.
		foreach (MethodInfo method in type.GetMethods(members).Where(m => m.Name == name)) {
			ParameterInfo[] parameters = method.GetParameters();
			// Skips an overload when there are more words than parameters, or when a parameter
			// past the given words has no default.
			if (args.Length > parameters.Length || parameters.Skip(args.Length).Any(p => !p.IsOptional))
				continue;
			object[] values;
			try {
				values = parameters.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
			} catch (Exception) {
				continue;
			}
			returns = method.ReturnType != typeof(void);
			return method.Invoke(owner, values);
		}
		throw new Exception("no " + name + " for " + string.Join(" ", args));
	}

	// A word is a number, text or enum value; else a PATH: to a method for a callback, to a value for an object.
	static object Convert (string word, Type type) {
		if (type.IsEnum)
			return Enum.Parse(type, word);
		if (type.IsPrimitive || type == typeof(string))
			return System.Convert.ChangeType(word, type);
		object owner = Owner(word, out Type ownerType, out string name);
		if (typeof(Delegate).IsAssignableFrom(type))
			return Delegate.CreateDelegate(type, owner, name);
		return Get(owner, ownerType, name);
	}
}
