/*
 * Checks the credits. TitresControl shows one Team entry at a time under ParentForTitres for
 * TimeShow seconds. The name is typed out by PerSymbolText while the position appears whole. After
 * the last entry, the parent is emptied and OnEndCutscene runs.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J28CreditsTests : EngineTest
{
    [Fact]
    public void CreditsTypeOneEntryAtATimeThenRunTheEndCutscene()
    {
        GameObject prefab = Host.Prefab("Titre");
        TitreView view = prefab.AddComponent<TitreView>();
        view.Name = new GameObject("Name").AddComponent<Text>();
        view.Position = new GameObject("Position").AddComponent<Text>();
        view.Name.transform.SetParent(prefab.transform);
        view.Position.transform.SetParent(prefab.transform);
        PerSymbolText typed = view.Name.gameObject.AddComponent<PerSymbolText>();
        typed.label = view.Name;
        typed.speed = 10;
        TitresControl titres = new GameObject("Titres").AddComponent<TitresControl>();
        titres.ParentForTitres = new GameObject("Parent");
        titres.PrefabTitre = prefab;
        titres.TimeShow = 1f;
        titres.Team = new List<NamePosition> { new NamePosition { Name = "Nick", Position = "Pilot" }, new NamePosition { Name = "Ann", Position = "Coder" } };
        Text door = new GameObject("Door").AddComponent<Text>();
        titres.OnEndCutscene = new GameObject("End").AddComponent<Cutscene>();
        titres.OnEndCutscene.actions.Add(new SetUIText { text = door, value = "end" });
        Transform parent = titres.ParentForTitres.transform;
        Host.Step();
        Assert.Equal(1, parent.childCount);
        TitreView shown = parent.GetChild(0).GetComponent<TitreView>();
        Assert.Equal("Pilot", shown.Position.text);
        Assert.False(shown.Name.enabled);
        Host.Run(0.1f);
        // At speed 10, 0.1 s reveals one character, and 0.3 s in total reveals three.
        Assert.Equal("N", shown.Name.text);
        Host.Run(0.2f);
        Assert.Equal("Nic", shown.Name.text);
        // At 1 s, which equals TimeShow, the second entry has replaced the first, so only one
        // child remains.
        Host.Run(0.7f);
        Assert.Equal(1, parent.childCount);
        Assert.Equal("Coder", parent.GetChild(0).GetComponent<TitreView>().Position.text);
        Assert.NotEqual("end", door.text);
        // After the second entry's full second, no entry remains and the end cutscene has run.
        Host.Run(1f);
        Assert.Equal(0, parent.childCount);
        Assert.Equal("end", door.text);
        Assert.Empty(Host.Errors);
    }
}
