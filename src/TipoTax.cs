using System;
using System.Collections;
using System.Data;
using dba;
using Util;

namespace Tabelas
{
	/// <summary>
	/// Keeps one tax type record keyed by CodTax, with the DataSet last read by Pesquisa or
	/// Localizar and the error list of the last call.
	/// </summary>
	public class TipoTax
	{
		
		public TipoTax(){}

		/// <summary>
		/// Tipo de imposto
		/// </summary>
		public string Descricao
		{
			get { return _Descricao; }
			set { _Descricao = value; }
		}

		/// <summary>
		/// Codigo tipo de imposto
		/// </summary>
		public int CodTax
		{
			get{ return _CodTax; }
			set{ _CodTax = value; }
		}

		/// <summary>
		/// Erros na aplicacao
		/// </summary>
		public ArrayList Erro
		{
			get { return Erros; }
			set { Erros = value; }
		}

		#region Funcoes para produtos
		/// <summary>
		/// Insere tabela nas ldp
		/// </summary>
		/// <returns>true=Executado com sucesso    false=Executado com erro</returns>
		public bool Incluir(String Banco)
		{
			Erros.Clear();

			if(!Validar("add",Banco))
				return false;	
			
			Sql  = "INSERT INTO ldp_Tipo_Tax (CodTax,Descricao) ";
			Sql += "     VALUES              (@CodTax,@Descricao) ";

			dbAcess.addParam("@CodTax",CodTax);
			
			dbAcess.addParam("@Descricao",Descricao);

			dbAcess.execQueryUpdate(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("TipoTax.Incluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Modifica todas os dados
		/// </summary>
		/// <returns>true=Executado com sucesso    false=Executado com erro</returns>
		public bool Modificar(String Banco)
		{
			Erros.Clear();
			if(!Validar("mod",Banco))
				return false;	
			
			Sql  = "UPDATE ldp_Tipo_Tax SET ";
			Sql += "Descricao=@Descricao ";
			Sql += " WHERE CodTax=@CodTax ";

			dbAcess.addParam("@CodTax",CodTax);

			dbAcess.addParam("@Descricao",Descricao);

			dbAcess.execQueryUpdate(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("TipoTax.Modificar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}

		public bool Excluir(String Banco)
		{
			Erros.Clear();
			if(!Validar("del",Banco))
				return false;	
			
			Sql = " DELETE FROM ldp_Tipo_Tax ";
			Sql += " WHERE ";
			Sql += " CodTax=@CodTax";

			dbAcess.addParam("@CodTax",CodTax);

			dbAcess.execQueryUpdate(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("TipoTax.Excluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			return true;
		}
		#endregion

		#region Funcao Validar
		/// <summary>
		/// Faz as validacoes anteriores as manutencoes
		/// </summary>
		private bool Validar(String Status,String Banco)
		{
			Erros.Clear();
			
			// Modificar depends on the DataSet left by the last Localizar or Pesquisa call. It
			// checks that a row was found, but not that the row matches the current CodTax.
			if(Status=="mod")
			{
				if(DsTipoTax.Tables.Count==0)
				{
					Erros.Add("TipoTax.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}
				if(DsTipoTax.Tables[0].Rows.Count==0)
				{
					Erros.Add("TipoTax.Validar: Tipo de imposto nao encontrado");
					return false;
				}
			}

			if(Status=="add")
			{
				DataSet DsTemp= new DataSet();

				Sql = "SELECT CodTax FROM ldp_Tipo_Tax ";
				Sql += " WHERE CodTax='" + CodTax + "' ";

				DsTemp = dbAcess.execSql(Sql,Banco);
				if(dbAcess.Erros.Count>0)
				{
					Erros.AddRange(dbAcess.Erros);
					return false;
				}
				// Incluir is refused when the key already exists. Delete ("del") has no check at
				// all.
				if(DsTemp.Tables[0].Rows.Count>0)
				{
					Erros.Add("TipoTax.Validar: Tipo de imposto ja cadastrado");
					return false;
				}
			}
			
			return true;
		}
		#endregion

		#region Funcao Pesquisa
		/// <summary>
		/// Faz a pesquisa das tabela nas ldp
		/// </summary>
		/// <param name="codTax">Codigo tipo de imposto</param>
		/// <returns>DataSet com os dados ou null caso aconteca erro</returns>
		public DataSet Pesquisa(String codTax,String Banco)
		{
			Erros.Clear();
			
			Sql = "SELECT * FROM ldp_Tipo_Tax ";
			Sql += " WHERE CodTax='" + (codTax ?? "").Replace("'","''") + "' ";

			DsTipoTax = dbAcess.execSql(Sql,Banco);
			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("TipoTax.Pesquisar: " + dbAcess.Erros[0].ToString());
				return null;
			}
			return DsTipoTax;
		}
		#endregion

		#region Funcao Localizar
		/// <summary>
		/// Faz a pesquisa de um Tipo de imposto pela PK
		/// </summary>
		/// <returns>True=OK, False=Erro</returns>
		public bool Localizar(String Banco)
		{
			// If the query fails, the old DataSet is already replaced by an empty one, so Modificar
			// then sees no row.
			DsTipoTax = new DataSet();
			Erros.Clear();

			Sql =  "SELECT * FROM ldp_Tipo_Tax ";
			Sql += " WHERE CodTax='" + CodTax + "' ";

			DsTipoTax = dbAcess.execSql(Sql,Banco);

			if(dbAcess.Erros.Count>0)
			{
				Erros.Add("TipoTax.Localizar: " + dbAcess.Erros[0].ToString());
				return false;
			}

			if(!CarregaAtributos())
				return false;

			return true;
		}
		#endregion

		#region Funcao IncluiDados		
		/// <summary>
		/// Inclui as informacoes relativas aos arquivos (tabela)
		/// </summary>
		/// <param name="drDados">DataRow com as informacoes a serem incluidas</param>
		/// <returns>true=Processo realizado com sucesso   false=Erro na execucao</returns>
		public bool IncluiDados(DataRow drDados,String Banco)
		{
			bool Existe=false;
			
			// The first 4 characters of Dados are the key. For example, a Dados value of
			// "0012ICMS..." gives CodTax 12 through Funcoes.getInt.
			try
			{
				CodTax = Funcoes.getInt(drDados["Dados"].ToString().Substring(0,4));
			}
			catch(Exception Erro)
			{
				this.Erro.Clear();
				this.Erro.Add("TipoTax.IncluiDados: " + Erro.Message.ToString());
				return false;
			}

			// Operacao "D" deletes by key alone and returns before Descricao is read, so a delete
			// record only needs the key field.
			if(drDados["Operacao"].ToString()=="D")
			{
				if(!Excluir(Banco))
				{
					return false;
				}
				else
				{
					return true;
				}
			}

			// A failed Localizar, whether from no row or a database error, counts as "not found"
			// and leads to Incluir.
			if(Localizar(Banco))
			{	// Verifica se o registro existe
				Existe = true;
			}

			try
			{
				// Descricao takes characters 4 to 33. A Dados shorter than 34 characters throws
				// here and ends up in Erro instead of raising.
				Descricao        = Funcoes.getString(drDados["Dados"].ToString().Substring(4,30));
			}
			catch(Exception Erro)
			{
				this.Erro.Add("TipoTax.IncluiDados: " + Erro.Message.ToString());
				return false;
			}

			if(!Existe)
			{
				if(!Incluir(Banco))
				{
					return false;
				}
			}
			else
			{
				if(!Modificar(Banco))
				{
					return false;
				}
			}
			return true;
		}
		#endregion

		#region Funcao CarregaAtributos
		/// <summary>
		/// Carrega os atributos da classe com um DataSet recuperado anteriormente  
		/// </summary>
		/// <returns>True=Tudo Ok	False=Erro</returns>
		private bool CarregaAtributos()
		{
			// Both checks add the same message, so a missing table and zero rows look identical to
			// the caller.
			if(DsTipoTax.Tables.Count==0)
			{
				Erros.Add("TipoTax.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}
			if(DsTipoTax.Tables[0].Rows.Count==0)
			{
				Erros.Add("TipoTax.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}

			try
			{
				CodTax       = Funcoes.getInt(DsTipoTax.Tables[0].Rows[0]["CodTax"]);
				Descricao    = Funcoes.getString(DsTipoTax.Tables[0].Rows[0]["Descricao"]);
			}
			catch(Exception Erro)
			{
				Erros.Add("TipoTax.CarregaAtributos: " + Erro.Message);
				return false;
			}
			return true;
		}
		#endregion

		private String Sql="";
		private DbAcesso dbAcess			= new DbAcesso();
		private DataSet DsTipoTax	        = new DataSet();
		private ArrayList Erros				= new ArrayList();
		private Funcoes Funcoes				= new Funcoes();

		private string _Descricao="";
		private int _CodTax=0;
	}
}
