/*
 * Imports one Familia with its description and CodComprado and replaces both with an A line. It
 * then searches for the family on a new object and deletes it with a D line, confirmed through
 * Teste.Consulta.
 */
using System.Data;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class FamiliaTests
  {
    // A line in the layout that Familia.IncluiDados reads.
    static string Linha(string Codigo, string Descricao, string CodComprado)
    {
      // The code is padded to 8, the description to 30 and CodComprado to 12. Linha("FM4001",
      // "Parafusos", "CMP-41") is 50 characters long.
      return Codigo.PadRight(8) + Descricao.PadRight(30) + CodComprado.PadRight(12);
    }

    [Fact]
    public void ImportaAlteraPesquisaEExclui()
    {
      Familia Familia = new Familia();
      Assert.True(Familia.IncluiDados(Teste.Linha("I", Linha("FM4001", "Parafusos", "CMP-41")), Teste.Banco), Familia.Erro.Count > 0 ? Familia.Erro[0].ToString() : "");

      Familia Lida = new Familia { FmCodigo = "FM4001" };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("Parafusos", "CMP-41"), (Lida.Descricao, Lida.CodComprado));

      Assert.True(Familia.IncluiDados(Teste.Linha("A", Linha("FM4001", "Porcas", "CMP-42")), Teste.Banco));
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("Porcas", "CMP-42"), (Lida.Descricao, Lida.CodComprado));

      // One row holding "Porcas" shows that the A line replaced the description in place.
      DataTable Achadas = new Familia().Pesquisa("FM4001", Teste.Banco).Tables[0];
      Assert.Equal("Porcas", Assert.Single(Achadas.Select())["Descricao"]);

      Assert.True(Familia.IncluiDados(Teste.Linha("D", Linha("FM4001", "", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_familia WHERE FmCodigo='FM4001'").Rows);
    }
  }
}
