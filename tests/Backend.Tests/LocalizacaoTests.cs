/*
 * Checks Localizacao's import of a location record with a three-part key through insert, update
 * and delete. The description is compared after each change.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LocalizacaoTests
  {
    // A line in the layout that Localizacao.IncluiDados reads: location, warehouse, site, description.
    static string Linha(string Descricao)
    {
      // The location code is padded to 10 and the next two codes take 3 each, so the description
      // starts at position 16 and fills 30 characters. The 19-character update text, comma
      // included, fits.
      return "6LOC-01".PadRight(10) + "6DP" + "601" + Descricao.PadRight(30);
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      Localizacao Local = new Localizacao();
      Assert.True(Local.IncluiDados(Teste.Linha("I", Linha("Rua A")), Teste.Banco), Local.Erro.Count > 0 ? Local.Erro[0].ToString() : "");

      Localizacao Lida = new Localizacao { CodLocaliz = "6LOC-01", CodDepos = "6DP", CodEstabel = "601" };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("6LOC-01", "6DP", "601", "Rua A"), (Lida.CodLocaliz, Lida.CodDepos, Lida.CodEstabel, Lida.Descricao));

      Assert.True(Local.IncluiDados(Teste.Linha("A", Linha("Rua B, prateleira 2")), Teste.Banco), Local.Erro.Count > 0 ? Local.Erro[0].ToString() : "");
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal("Rua B, prateleira 2", Lida.Descricao);

      // The delete sends an empty description and the row is found by its key alone.
      Assert.True(Local.IncluiDados(Teste.Linha("D", Linha("")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_Localizacao WHERE CodLocaliz='6LOC-01'").Rows);
    }
  }
}
