/*
 * Imports one GrupoEstoque group, renames it with an A line, finds it with Pesquisa on a new
 * object and deletes it with a D line.
 */
using System.Data;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class GrupoEstoqueTests
  {
    // A line in the layout that GrupoEstoque.IncluiDados reads.
    static string Linha(int Codigo, string Descricao)
    {
      // An eight-digit code is followed by the description padded to 30. 4101 becomes "00004101",
      // while Localizar and Pesquisa use the number 4101.
      return Codigo.ToString("D8") + Descricao.PadRight(30);
    }

    [Fact]
    public void ImportaAlteraPesquisaEExclui()
    {
      GrupoEstoque Grupo = new GrupoEstoque();
      Assert.True(Grupo.IncluiDados(Teste.Linha("I", Linha(4101, "Materia-prima")), Teste.Banco), Grupo.Erro.Count > 0 ? Grupo.Erro[0].ToString() : "");

      GrupoEstoque Lido = new GrupoEstoque { GeCodigo = 4101 };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal("Materia-prima", Lido.Descricao);

      Assert.True(Grupo.IncluiDados(Teste.Linha("A", Linha(4101, "Embalagens")), Teste.Banco));
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal("Embalagens", Lido.Descricao);

      // One row holding "Embalagens" shows that the A line updated the row instead of adding one.
      DataTable Achados = new GrupoEstoque().Pesquisa(4101, Teste.Banco).Tables[0];
      Assert.Equal("Embalagens", Assert.Single(Achados.Select())["Descricao"]);

      Assert.True(Grupo.IncluiDados(Teste.Linha("D", Linha(4101, "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_grupo_estoque WHERE GeCodigo=4101").Rows);
    }
  }
}
