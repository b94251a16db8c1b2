/*
 * Keeps one row of ldp_grupo_estoque in memory, keyed by the integer GeCodigo, and writes it
 * through DbAcesso to the database named by Banco. Failures return false or null and leave their
 * messages in the shared list exposed as Erro. Localizar loads the row into DsGrupoEstoque and the
 * properties; Validar allows Modificar only after that DataSet holds a row. IncluiDados reads a
 * fixed-width import line and deletes, inserts or updates from it.
 */
using System;
using System.Collections;
using System.Data;
using Util;
using dba;




	namespace Tabelas		
	{
   	 public class GrupoEstoque
	 {

	    private String Sql = "";
        private DbAcesso dbAcess = new DbAcesso();
        private DataSet DsGrupoEstoque = new DataSet();
        private ArrayList Erros = new ArrayList();
        private Funcoes Funcoes = new Funcoes();

        private String _Descricao = "";
		/// <summary>
		/// Because the key is an int, it goes into the SELECT text unquoted and needs no quote
		/// escaping, unlike the text keys of the sibling tables.
		/// </summary>
		private int _GeCodigo = 0;

		public bool Incluir(string Banco)
		{  
            Erros.Clear();
										
			// The "add" check queries for the same GeCodigo and rejects a duplicate before the
			// INSERT is sent.
			if (!Validar("add",Banco)) 
				return false;				
			
			Sql  = "INSERT INTO ldp_grupo_estoque (GeCodigo,Descricao) ";
			Sql += "     VALUES              (@GeCodigo,@Descricao) ";

			dbAcess.addParam("@GeCodigo",GeCodigo);
			dbAcess.addParam("@Descricao",Descricao);
			
			dbAcess.execQueryUpdate(Sql,Banco);
			// Errors come back in DbAcesso's list rather than as exceptions; the first is copied
			// with the method name in front.
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("GrupoEstoque.Incluir: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			return true;																							 			
		}  

		public bool Modificar(string Banco)
		{ 
            Erros.Clear();
			
			if (!Validar("mod",Banco)) 
				return false;
									
			Sql  = "UPDATE ldp_grupo_estoque SET Descricao=@Descricao ";
			Sql += " WHERE GeCodigo=@GeCodigo ";

			dbAcess.addParam("@GeCodigo",GeCodigo);
			dbAcess.addParam("@Descricao",Descricao);
						
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("GrupoEstoque.Modificar: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			return true;																							 			
        }  

		public bool Excluir(string Banco)
		{ 
            Erros.Clear();
			
			// Validar accepts "del" without checks, so the DELETE runs even when no row has this
			// code.
			if (!Validar("del",Banco)) 
				return false;
									
			Sql  = " DELETE FROM ldp_grupo_estoque ";
			Sql += " WHERE  GeCodigo=@GeCodigo";

			dbAcess.addParam("@GeCodigo",GeCodigo);
						
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("GrupoEstoque.Excluir: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			return true;																							 			
        }  

        /// <summary>
        /// "mod" requires DsGrupoEstoque to hold a located row, "add" requires the code to be
        /// unused, and other statuses pass unchecked.
        /// </summary>
        private bool Validar(String Status, String Banco)
		{
            
            Erros.Clear();


            DataSet dsTemp;

            if (Status == "mod")
			{ 
				if(DsGrupoEstoque.Tables.Count == 0) 
				{
					Erros.Add("GrupoEstoque.Validar: O Metodo Localizar deve ser executado antes do Modificar");							
					return false;   	
		   		}

				if(DsGrupoEstoque.Tables[0].Rows.Count == 0) 
				{
					Erros.Add("GrupoEstoque.Validar: GrupoEstoque nao encontrado");
					return false;   	
		   		}	
				
			}

			if (Status == "add")
			{ 
				dsTemp = new DataSet();
				
				Sql  = "SELECT GeCodigo FROM ldp_grupo_estoque ";
				Sql += " WHERE GeCodigo="+GeCodigo+" ";

                dsTemp = dbAcess.execSql(Sql, Banco);
				if(dbAcess.Erros.Count > 0) 
				{
					Erros.AddRange(dbAcess.Erros);   	
					return false;   	
		   		}

				if(dsTemp.Tables[0].Rows.Count > 0) 
				{
					Erros.Add("GrupoEstoque.Validar: GrupoEstoque ja cadastrado");
					return false;   	
		   		}			
			}
			
			return true;


		}  
		
		public DataSet Pesquisa(int codGrupoEstoque,string Banco)
		{
										
			Erros.Clear();
			
			Sql  = "SELECT * FROM ldp_grupo_estoque ";
			// The result replaces DsGrupoEstoque, so it also counts for the Modificar check, but
			// it does not fill the properties.
			Sql += " WHERE GeCodigo="+codGrupoEstoque+" ";

            DsGrupoEstoque = dbAcess.execSql(Sql,Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("GrupoEstoque.Pesquisar: "+dbAcess.Erros[0].ToString());							
				return null;
			}	
			
			return DsGrupoEstoque;
		}

		public bool Localizar(string Banco)
		{
										
			DsGrupoEstoque = new DataSet();
			Erros.Clear();
			
			Sql  = "SELECT * FROM ldp_grupo_estoque ";
			Sql += " WHERE GeCodigo="+GeCodigo+" ";

			DsGrupoEstoque = dbAcess.execSql(Sql,Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("GrupoEstoque.Localizar: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			// A query with no row makes CarregaAtributos fail, which IncluiDados treats as a new
			// code.
			if(!CarregaAtributos())
				return false;

			return true;
		}

		public bool IncluiDados(DataRow drDados,string Banco)
		{
			bool modifica = false;


			try
			{
				// The first 8 characters hold the code and are converted with getInt. A short line
				// throws, and Erro is cleared so only that message is reported.
				this.GeCodigo = Funcoes.getInt(drDados["Dados"].ToString().Substring(0, 8));
			}
			catch (Exception e)
			{
				Erro.Clear();
				Erro.Add("GrupoEstoque.IncluiDados: "+e.Message.ToString());
				return false;
			}
			
			if(drDados["Operacao"].ToString() == "D")
			{
				if(!Excluir(Banco))
					return false;	
								
				return true;
			}
			
			// Runs before Descricao is read because CarregaAtributos would replace it with the
			// stored value, and the update would then write the old text back.
			if(Localizar(Banco))
				modifica = true;

			try
			{
				// Characters 8 to 37 are the description, so the line needs at least 38
				// characters. Erro is not cleared here, so a not-found message from Localizar may
				// precede this one.
				this.Descricao = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(8, 30));
			} 
			catch (Exception e) 
			{
				Erro.Add("GrupoEstoque.IncluiDados: "+e.Message.ToString());							
				return false;   
			};			


			if(!modifica)
			{
				if(!Incluir(Banco))
					return false;
			}
			else
			{
				if(!Modificar(Banco))
					return false;
			}

				return true;
		}

		public int GeCodigo
		{
			get
			{ 
				 return _GeCodigo;
			}  

			set
			{ 
				_GeCodigo = value;
			}  
		} 

		public String Descricao
		{
			get
			{ 
				 return _Descricao;
			}  

			set
			{ 
				_Descricao = value;
			}  
		} 

		public ArrayList Erro
		{
			get
			{ 
				 return Erros;
			}  

			set
			{ 
				Erros = value;
			}  
		} 


		private bool CarregaAtributos()
		{

			if(DsGrupoEstoque.Tables.Count == 0) 
			{
				Erros.Add("GrupoEstoque.CarregaAtributos: Nenhum registro foi encontrado");											
				return false; 
			}

			if(DsGrupoEstoque.Tables[0].Rows.Count == 0) 
			{
				Erros.Add("GrupoEstoque.CarregaAtributos: Nenhum registro foi encontrado");											
				return false; 
			}
			
			try 
			{

                // The key is reloaded from the row with getInt, so GeCodigo reflects the stored
                // value after a successful Localizar.
                GeCodigo = Funcoes.getInt(DsGrupoEstoque.Tables[0].Rows[0]["GeCodigo"]);				
                Descricao = Funcoes.getString(DsGrupoEstoque.Tables[0].Rows[0]["Descricao"]);				

			} 
			catch (Exception e) 
			{
				Erros.Add("GrupoEstoque.CarregaAtributos: "+e.Message);											
				return false; 
			}
				
			return true;
			
		}

		}
	}
