/*
 * Imports one Embalag packaging code, renames it with an A line and deletes it with a D line. The
 * stored row is checked through Localizar, Pesquisa and Teste.Consulta.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class EmbalagTests
  {
    // A line in the layout that Embalag.IncluiDados reads: code 0-1, description 2-31.
    static string Linha(string Sigla, string Descricao)
    {
      // Linha("8E", "Caixa de papelao") pads the description to 30, giving 32 characters after the
      // operation letter.
      return Sigla.PadRight(2) + Descricao.PadRight(30);
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      Embalag Emb = new Embalag();
      Assert.True(Emb.IncluiDados(Teste.Linha("I", Linha("8E", "Caixa de papelao")), Teste.Banco), Emb.Erro.Count > 0 ? Emb.Erro[0].ToString() : "");

      Embalag Lida = new Embalag { SiglaEmb = "8E" };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("8E", "Caixa de papelao"), (Lida.SiglaEmb, Lida.Descricao));

      Assert.True(Emb.IncluiDados(Teste.Linha("A", Linha("8E", "Fardo plastico")), Teste.Banco), Emb.Erro.Count > 0 ? Emb.Erro[0].ToString() : "");
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal("Fardo plastico", Lida.Descricao);
      // One row for "8E" shows that the A line replaced the description instead of adding a row.
      Assert.Single(Lida.Pesquisa("8E", Teste.Banco).Tables[0].Rows);

      Assert.True(Emb.IncluiDados(Teste.Linha("D", Linha("8E", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_embalag WHERE SiglaEmb='8E'").Rows);
    }
  }
}
