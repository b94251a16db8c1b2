/*
 * Imports one FamComerc family and changes its description with an A line. It then finds the
 * family with Pesquisa on a new object and deletes it with a D line.
 */
using System.Data;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class FamComercTests
  {
    // A line in the layout that FamComerc.IncluiDados reads.
    static string Linha(string Codigo, string Descricao)
    {
      // The code is padded to 8 and the description to 30. The lookups use "FC4001" without the
      // two trailing spaces that the padding adds.
      return Codigo.PadRight(8) + Descricao.PadRight(30);
    }

    [Fact]
    public void ImportaAlteraPesquisaEExclui()
    {
      FamComerc Familia = new FamComerc();
      Assert.True(Familia.IncluiDados(Teste.Linha("I", Linha("FC4001", "Bebidas")), Teste.Banco), Familia.Erro.Count > 0 ? Familia.Erro[0].ToString() : "");

      FamComerc Lida = new FamComerc { FmCodCom = "FC4001" };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal("Bebidas", Lida.Descricao);

      Assert.True(Familia.IncluiDados(Teste.Linha("A", Linha("FC4001", "Bebidas quentes")), Teste.Banco));
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal("Bebidas quentes", Lida.Descricao);

      // Assert.Single fails if the A line added a second row instead of updating the first.
      DataTable Achadas = new FamComerc().Pesquisa("FC4001", Teste.Banco).Tables[0];
      Assert.Equal("Bebidas quentes", Assert.Single(Achadas.Select())["Descricao"]);

      Assert.True(Familia.IncluiDados(Teste.Linha("D", Linha("FC4001", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_fam_comerc WHERE FmCodCom='FC4001'").Rows);
    }
  }
}
